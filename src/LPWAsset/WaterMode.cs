/*
 * Combinable bit flags; Simple is zero, so it means neither other flag is set.
 */
using UnityEngine;

namespace LPWAsset
{
    [System.Flags]
    public enum WaterMode {
        Simple = 0,
        Reflective = 1,
        Refractive = 2
    };
}
