/*
 * Moves the character by alternating which hand holds a fixed target, easing the body toward a
 * point hung below that target. ChangeHand(wood) swaps the fixed side: it shows and hides the
 * markers, moves the new fixed target to the in-hand anchor, sets IK weights and Animator
 * parameters, and records the vertical gain in upDistance. PanPaCtrl clears isFixPosition and
 * stamps hitStart. Unless ChangeHand sets isFixPosition back within 0.05 s, PanPa switches isFall
 * on and FallDown starts dropping the player. Update runs PanPa then FallDown every frame, so on
 * the frame a fall begins, the player already moves down.
 */
using UnityEngine;

public class PlayerCtrl : MonoBehaviour {
    public enum GuDingHand {NONE,LEFT,RIGHT};
    public Transform rightTarget;//右手抓取锚点
    public Transform rightTargetInHand;//右手锚点
    public Transform leftTarget;//左手抓取锚点
    public Transform leftTargetInHand;//左手锚点
    public GameObject leftEffect;
    public GameObject rightEffect;
    public Animator ani;
    public RootMotion.FinalIK.FullBodyBipedIK ik;

    public Vector3 misPosition;//失误时的位置
    public bool isFall;
    public bool isFixPosition=true;
    float hitStart;//打击开始时间
    public float fallSpeed;
    float upDistance;//抓取两点之间的距离
    float guanxingDistance;//惯性距离
    Vector3 shijiPosition;
    Vector3 mubiaoPosition;
    public GuDingHand guDingHand;//固定的手
    public AudioSource audioEffect;
    public AudioClip hit;//音效
    public AudioClip miss;
	// Use this for initialization
	void Start () {
        shijiPosition = transform.position;
        // This overwrites whatever AudioSource was assigned in the inspector with the one on the
        // object named "AudioEffect".
        audioEffect = GameObject.Find("AudioEffect").GetComponent<AudioSource>();
    }
    /// <summary>
    /// 交换固定的点和在手上的点
    /// </summary>
    public void ChangeHand(GameObject wood)
    {
        if(guDingHand == GuDingHand.LEFT)
        {
            leftTarget.GetComponent<MeshRenderer>().enabled = false;
            leftEffect.SetActive(false);
            rightEffect.SetActive(true);
            leftTargetInHand.GetComponent<MeshRenderer>().enabled = true;
            rightTarget.GetComponent<MeshRenderer>().enabled = true;
            rightTargetInHand.GetComponent<MeshRenderer>().enabled = false;
            // This is how far the new grab point sits above the old fixed point: for example,
            // in-hand y 2.5 over leftTarget y 2.0 gives 0.5.
            upDistance = rightTargetInHand.position.y - leftTarget.position.y;//获得上下抓取点的距离
            // The z of 1.111 matches the z that PanPa uses when the target is not following the
            // animation.
            rightTarget.position = new Vector3(rightTargetInHand.position.x, rightTargetInHand.position.y, 1.111f);///交换z值
            guDingHand = GuDingHand.RIGHT;//交换状态
            ik.solver.leftHandEffector.positionWeight = 0;
            ik.solver.rightHandEffector.positionWeight = 1;
            rightTarget.GetComponent<HandFixBall>().SetTargetWood(wood);
            ani.SetBool("toright", true);
            ani.SetBool("toleft", false);
            // upDistance 0.5 gives righthigh 0.3 + 0.35 = 0.65. At 0.15 or less the value stays
            // 0.3, so it jumps from 0.3 to about 0.405 just above the threshold.
            if (upDistance > 0.15f)//如果动画与地面的变点太小 动画左右移动范围会变小
            {
                ani.SetFloat("righthigh", 0.3f + upDistance * 0.7f);
            }
            else
            {
                ani.SetFloat("righthigh", 0.3f);
            }
            isFixPosition = true;
            isFall = false;
        }
        else if(guDingHand == GuDingHand.RIGHT)
        {
            leftTarget.GetComponent<MeshRenderer>().enabled = true;
            rightEffect.SetActive(false);
            leftEffect.SetActive(true);
            leftTargetInHand.GetComponent<MeshRenderer>().enabled = false;
            rightTarget.GetComponent<MeshRenderer>().enabled = false;
            rightTargetInHand.GetComponent<MeshRenderer>().enabled = true;
            upDistance = leftTargetInHand.position.y - rightTarget.position.y;
            leftTarget.position = new Vector3(leftTargetInHand.position.x, leftTargetInHand.position.y, 1.111f);
            guDingHand = GuDingHand.LEFT;
            ik.solver.leftHandEffector.positionWeight = 1;
            ik.solver.rightHandEffector.positionWeight = 0;
            leftTarget.GetComponent<HandFixBall>().SetTargetWood(wood);
            ani.SetBool("toright", false);
            ani.SetBool("toleft", true);
            if (upDistance > 0.15f)
            {
                ani.SetFloat("lefthigh", 0.3f + upDistance * 0.7f);
            }
            else
            {
                ani.SetFloat("lefthigh", 0.3f);
            }
            isFixPosition = true;
            isFall = false;
        }
        else if (guDingHand == GuDingHand.NONE)
        {
        }
        audioEffect.clip = hit;
        audioEffect.Play();
        // For example, upDistance 0.5 gives 0.125. PanPa then lowers this by 0.3 per second, so
        // the lift fades in about 0.42 s.
        guanxingDistance = upDistance / 4;//惯性距离等于上下手距离的四分之一
    }
    /// <summary>
    /// 挣扎
    /// </summary>
    public void PanPaCtrl()
    {
        if(guDingHand == GuDingHand.LEFT)
        {
            // The in-hand anchor checked belongs to the free hand: the right one while the left
            // hand is fixed.
            rightTargetInHand.GetComponent<HandInBall>().CheckStart();
        }
        else if(guDingHand == GuDingHand.RIGHT)
        {
            leftTargetInHand.GetComponent<HandInBall>().CheckStart();
        }
        // This arms the fall check in PanPa. The fall is cancelled only if a ChangeHand with a
        // fixed hand set runs within 0.05 s and makes isFixPosition true again.
        isFixPosition = false;
        hitStart = Time.time;
    }
    /// <summary>
    /// 挣扎动画
    /// </summary>
    void PanPa()
    {
        // The decrement can undershoot below zero for one frame, for example 0.002 minus 0.005;
        // the next frame then clamps it to 0.
        if (guanxingDistance > 0)
        {
            guanxingDistance -= 0.3f * Time.deltaTime;
        }
        else
        {
            guanxingDistance = 0;
        }
        if (!isFall)
        {
            if (guDingHand == GuDingHand.LEFT)
            {            
                if (leftTarget.GetComponent<HandFixBall>().followAni)
                {
                    // The body aims 0.48 left of and 0.837 below the fixed target, raised by the
                    // fading guanxingDistance. A factor of deltaTime*6 closes about 10% of the gap
                    // per frame at 60 fps.
                    mubiaoPosition = leftTarget.transform.position + new Vector3(-0.48f, guanxingDistance-0.837f, 0);
                    transform.position = Vector3.Lerp(transform.position, mubiaoPosition, Time.deltaTime * 6);
                }
                else
                {
                    // Without followAni, x is pinned to 0.08 and z to 1.111, and only the target's
                    // height is tracked.
                    mubiaoPosition = new Vector3(0.08f, leftTarget.transform.position.y + guanxingDistance-0.837f, 1.111f);
                    transform.position = Vector3.Lerp(transform.position, mubiaoPosition, Time.deltaTime * 6);
                }
            }
            else if (guDingHand == GuDingHand.RIGHT)
            {
                if (rightTarget.GetComponent<HandFixBall>().followAni)
                {
                    mubiaoPosition = rightTarget.transform.position + new Vector3(0.48f, guanxingDistance-0.837f, 0);
                    transform.position = Vector3.Lerp(transform.position, mubiaoPosition, Time.deltaTime * 6);
                }
                else
                {
                    mubiaoPosition = new Vector3(0.08f, rightTarget.transform.position.y + guanxingDistance-0.837f , 1.111f);
                    transform.position = Vector3.Lerp(transform.position, mubiaoPosition, Time.deltaTime * 6);
                }
            }
        }
        if (!isFixPosition && Time.time - hitStart > 0.05f && !isFall)//达到Collider间隙后 开始下落
        {
            // Because isFall is tested in the condition, this runs once per fall, playing the miss
            // sound and saving the start point in misPosition.
            isFall = true;
            audioEffect.clip = miss;
            audioEffect.Play();
            misPosition = transform.position;
        }
    }
    void FallDown()
    {
        if (isFall)
        {
            // The animator slows to a tenth while falling and returns to full speed once isFall is
            // cleared, which only ChangeHand does.
            ani.speed = 0.1f;
            transform.position += new Vector3(0, -1, 0) * Time.deltaTime * fallSpeed;
            shijiPosition += new Vector3(0, -1, 0) * Time.deltaTime * fallSpeed;
            if (guDingHand == GuDingHand.LEFT)
            {
                // The fixed target drops at the same rate as the player, so their vertical gap
                // stays constant during the fall.
                leftTarget.GetComponent<HandFixBall>().followAni = false;
                leftTarget.transform.position += new Vector3(0, -1, 0) * Time.deltaTime * fallSpeed;
            }
            else if (guDingHand == GuDingHand.RIGHT)
            {
                rightTarget.GetComponent<HandFixBall>().followAni = false;
                rightTarget.transform.position += new Vector3(0, -1, 0) * Time.deltaTime * fallSpeed;
            }
        }
        else
        {
            ani.speed = 1;
        }
    }
    // Update is called once per frame
    void Update () {
		// PanPa must run first so that a newly set isFall is acted on by FallDown in the same
		// frame.
		PanPa();
        FallDown();
    }
}
