/*
 * Reacts to the wood piece a hand grabs. SetTargetWood chooses behaviour from the WoodPile type
 * found on the wood's parents and arms a flag, and Update then plays that behaviour out frame by
 * frame. DYNAMiC gives a short dip and rise, and ANIMATOR makes the hand follow the pile's
 * aniFixPosition. FEITING calls GameComplete and then flies the FeiTing object diagonally along
 * with the hand and player. PENSHE pushes the "panpazheani" object upward with falling speed until
 * the player is set to fall.
 */
using UnityEngine;

public class HandFixBall : MonoBehaviour {
	GameObject targetWood;
	float downTime,upTime;
	bool isdown;
	bool isup;
	public bool followAni;
	GameObject feiting;
	bool feitingFly;
	bool huoJian;
	float  huoJianSpeed;
	public GameObject huoJianEffect;
	public GameObject otherHand;

	void Start () {
		feiting=GameObject.Find("FeiTing");
	}
	public void SetTargetWood (GameObject wood) {

		// Each call clears followAni and huoJian, so a new grab stops any following or rocket
		// push. A null wood, or one with no WoodPile, leaves the other flags as they were.
		targetWood=wood;
		followAni=false;
		huoJian=false;
		if (wood!=null&&wood.GetComponentInParent<WoodPile>()!=null)
		{
			switch (wood.GetComponentInParent<WoodPile>().selfType)
			{
			case WoodPile.WoodType.NONE:

				break;
			case WoodPile.WoodType.STATIC:

				break;
			case  WoodPile.WoodType.DYNAMiC:
			
				isdown=true;
				downTime=Time.time;
				break;
			case  WoodPile.WoodType.ANIMATOR:
			
				followAni=true;
				// Seeds aniFixPosition with the hand's current position, so following starts from
				// the grab point rather than jumping.
				wood.GetComponentInParent<WoodPile>().aniFixPosition.position=transform.position;
				break;
			case  WoodPile.WoodType.FEITING:
		
				GameObject.Find("GameManager").GetComponent<GameManager>().GameComplete();
				//飞艇
				feitingFly=true;
				break;
			case  WoodPile.WoodType.PENSHE:
			
				huoJian=true;
				huoJianSpeed=2;
				GameObject.Find("panpazheani").GetComponent<Animator>().speed=0.01f;
				GameObject.Find("panpazheani").GetComponent<PlayerCtrl>().ChangeHand(null);
				huoJianEffect.SetActive(true);
				break;
			
			}

		}
	}
	void upDown()
	{
		if (isdown)
		{
			// Moves the hand and wood down at 0.6 units/s for 0.1 s (about 0.06 units), then back
			// up by the same amount.
			if (Time.time-downTime<0.1f)
			{
				transform.position+=new Vector3(0,-0.6f,0)*Time.deltaTime;
				targetWood.transform.position+=new Vector3(0,-0.6f,0)*Time.deltaTime;
			}
			else
			{
				upTime=Time.time;
				isdown=false;
				isup=true;
			}
		}
		if (isup)
		{
			if (Time.time-upTime<0.1f)
			{
				transform.position+=new Vector3(0,0.6f,0)*Time.deltaTime;
				targetWood.transform.position+=new Vector3(0,0.6f,0)*Time.deltaTime;
			}
			else
			{
				
				isup=false;
			}
		}

	}
	void PositionFollowAni () {
	
		if (followAni)
		{
			transform.position=targetWood.GetComponentInParent<WoodPile>().aniFixPosition.position;
		}
	}
	void FeiTingFly()
	{
		if (feitingFly)
		{
			feiting.transform.position+=new Vector3(-1,1,0)*Time.deltaTime*1;
			transform.position+=new Vector3(-1,1,0)*Time.deltaTime*1;
			GameObject.Find("panpazheani").transform.position+=new Vector3(-1,1,0)*Time.deltaTime*1;
		}
	}
	void HuoJianFly()
	{
		if (huoJian)
		{
			// huoJianSpeed starts at 2 and drops by 1 per second, so the push lasts about 2 s.
			// Upward speed is 2.5 times huoJianSpeed, starting at 5 units/s, for roughly 5 units
			// in total.
			huoJianSpeed-=Time.deltaTime;
			otherHand.transform.position+=new Vector3(0,1,0)*Time.deltaTime*huoJianSpeed*2.5f;
			GameObject.Find("panpazheani").transform.position+=new Vector3(0,1,0)*Time.deltaTime*huoJianSpeed*2.5f;
			if (huoJianSpeed<0)
			{
				huoJian=false;
				huoJianEffect.SetActive(false);
				GameObject.Find("panpazheani").GetComponent<PlayerCtrl>().isFall=true;
			}
		}
	}
	// Update is called once per frame
	void Update () {
		upDown();
		PositionFollowAni();
		FeiTingFly();
		HuoJianFly();
	}
}
