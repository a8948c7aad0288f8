using UnityEngine;

/// <summary>
/// Holds the position, rotation and scale an item takes when worn on the hat or back slot.
/// </summary>
public class PlayerItems : MonoBehaviour
{
    public enum ItemType {Hat,Back}
    public ItemType selfType;
    public Vector3 targetPositon;
    public Vector3 targetRotation;
    public Vector3 TargetScale;
    public GameObject selfGameObject;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
