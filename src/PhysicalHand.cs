using UnityEngine;

/// <summary>
/// The pinned hand is kinematic, so physics never moves it; the free hand is pushed up while it is
/// within 0.3 of the other hand.
/// </summary>
public class PhysicalHand : MonoBehaviour {
    public bool isFixHand;
    public GameObject anotherHand;
    public float force;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(isFixHand)
        {
            GetComponent<Rigidbody>().isKinematic = true;
        }
        else
        {
            GetComponent<Rigidbody>().isKinematic = false;
            // AddForce runs in Update, so the total push depends on frame rate.
            if (transform.position.y < anotherHand.transform.position.y + 0.3f)
            {
                GetComponent<Rigidbody>().AddForce(Vector3.up*force);
            }
        }
	}
}
