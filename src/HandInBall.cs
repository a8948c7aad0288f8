/*
 * Opens a short grab window: CheckStart enables the trigger, and the first wood-tagged collider
 * reaches ChangeHand, or 0.07 s pass, closing it.
 */
using UnityEngine;

public class HandInBall : MonoBehaviour {
	public PlayerCtrl player;
	int count;
	float time;
	void Start () {
		
	}
	public void CheckStart () {
		count=0;
		time=Time.time;
		GetComponent<CapsuleCollider>().enabled=true;
	}
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag=="wood"&&count==0)
		{
			player.ChangeHand(other.gameObject);
			count++;
			GetComponent<CapsuleCollider>().enabled=false;

		}
	}
	void Update () {
		if (Time.time-time>0.07f)
		{
			GetComponent<CapsuleCollider>().enabled=false;
		}
	}
}
