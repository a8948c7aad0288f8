// Plain stand-in for a paid full-body IK asset, not the asset itself: it keeps the hand effector
// weights that the scripts set and moves no bones.
using UnityEngine;

namespace RootMotion.FinalIK
{
	public class FullBodyBipedIK : MonoBehaviour
	{
		public Solver solver = new Solver();

		public class Solver
		{
			public Effector leftHandEffector = new Effector();
			public Effector rightHandEffector = new Effector();
		}

		public class Effector
		{
			public float positionWeight;
		}
	}
}
