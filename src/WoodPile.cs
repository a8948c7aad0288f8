/*
 * Moves a pile only when its type is ANIMATOR. ROUND spins it about Z at roundSpeed degrees per
 * second. UPDOWN bobs it at 0.6 units per second within 0.5 of its start height. NONE and
 * LEFTRIGHT leave it still.
 */
using UnityEngine;

public class WoodPile : MonoBehaviour {
    public enum WoodType { NONE,STATIC,DYNAMiC,ANIMATOR,FEITING,PENSHE};
    public enum AniType {NONE,ROUND,UPDOWN,LEFTRIGHT}
    public WoodType selfType;
    public Transform aniFixPosition;
    public AniType selfAniType;
    public float roundSpeed;
    Vector3 startPosition;
    int upOrDown;
    float upDownSpeed;
    // Use this for initialization
    void Start () {
        startPosition = transform.position;
        // The integer Range excludes its maximum, so the result is 0 or 1 and each starting
        // direction is equally likely.
        upOrDown = Random.Range(0,2);
        if(upOrDown == 0)
        {
            upDownSpeed = 1;
        }
        else
        {
            upDownSpeed = -1;
        }
    }
    void RoundAni()
    {
        transform.Rotate(new Vector3(0, 0, 1) * Time.deltaTime * roundSpeed);
    }
    void UpDownAni()
    {
        transform.position += new Vector3(0, 1, 0) * upDownSpeed *Time.deltaTime*0.6f;
        // The direction flips only after a bound is crossed, so the pile can overshoot ±0.5 by one
        // frame's movement.
        if(transform.position.y > startPosition.y + 0.5f)
        {
            upDownSpeed = -1;
        }
        if(transform.position.y < startPosition.y - 0.5f)
        {
            upDownSpeed = 1;
        }
    }
	// Update is called once per frame
	void Update () {
        if(selfType == WoodType.ANIMATOR)
        {
            switch(selfAniType)
            {
                case AniType.ROUND:
                    RoundAni();
                    break;
                case AniType.UPDOWN:
                    UpDownAni();
                    break;
            }
        }
	}
}
