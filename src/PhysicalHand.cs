/*
 * Each physics step, a hand flagged as fixed is made kinematic so forces leave it in place.
 * Otherwise it is dynamic and is pushed upward whenever it sits less than 0.3 above anotherHand.
 */
using UnityEngine;

public class PhysicalHand : MonoBehaviour {
    public bool isFixHand;
    public GameObject anotherHand;
    public float force;
	// Use this for initialization
	void Start () {
		
	}
	
	// FixedUpdate is called once per physics step
	void FixedUpdate () {
		if(isFixHand)
        {
            GetComponent<Rigidbody>().isKinematic = true;
        }
        else
        {
            GetComponent<Rigidbody>().isKinematic = false;
            if (transform.position.y < anotherHand.transform.position.y + 0.3f)
            {
                GetComponent<Rigidbody>().AddForce(Vector3.up*force);
            }
        }
	}
}
