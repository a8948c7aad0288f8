/*
 * A left mouse click toggles which hand is fixed, and each physics step pushes the other hand and
 * the body upward. The fixed hand gets all position axes frozen, while the free hand keeps only Y
 * unfrozen, so it can rise or fall straight up and down. After applying forces, move places
 * bodyBox on the body and tilts it and the two leg boxes. The tilt follows the angle the body
 * makes with straight down from the fixed hand. Input is read in Update and forces are applied in
 * FixedUpdate, so fixHand is the only state the two share.
 */
using UnityEngine;

public class PhysicalCtrlTest : MonoBehaviour {
    public GameObject leftHand;
    public GameObject leftArm;
    public GameObject rightHand;
    public GameObject rightArm;
    public GameObject body;
    public GameObject leftFoot;
    public GameObject leftLeg;
    public GameObject rightFoot;
    public GameObject rightLeg;
    public PlayerCtrl.GuDingHand fixHand;
    public float upForce;

    public GameObject bodyBox;
    public GameObject leftLegBox;
    public GameObject RightLegBox;
    private enum status {up,down}
    private status mStatus;

	// Use this for initialization
	void Start () {
		
	}
    /// <summary>
    /// Any value other than LEFT, NONE included, falls to the else branch and makes the left hand
    /// the fixed one.
    /// </summary>
    void ChangeHand()
    {
        if (fixHand == PlayerCtrl.GuDingHand.LEFT)
        {
            fixHand = PlayerCtrl.GuDingHand.RIGHT;
            rightHand.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePosition;
            leftHand.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
        }
        else
        {
            fixHand = PlayerCtrl.GuDingHand.LEFT;
            leftHand.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePosition;
            rightHand.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
        }
    }
    void move()
    {
        if (fixHand == PlayerCtrl.GuDingHand.RIGHT)//左手运动
        {
            // While the left hand falls, it is pushed only once it sinks below 0.4 above the right
            // hand; while it rises or holds level, it is pushed on every step.
            if (leftHand.GetComponent<Rigidbody>().velocity.y < 0)
            {
                if (leftHand.transform.position.y < rightHand.transform.position.y + 0.4f)
                {
                    // The sideways push shrinks as the body moves right of the fixed hand. For
                    // example, body x 1.0 and right hand x 0.5 give i = 0.3; at a gap of 0.8 the
                    // push is purely upward, and beyond that it turns left.
                    float i = 0.8f - (body.transform.position.x - rightHand.transform.position.x);
                    leftHand.GetComponent<Rigidbody>().AddForce(Vector3.up * upForce*0.7f);
                    body.GetComponent<Rigidbody>().AddForce(new Vector3(i, 1, 0) * upForce*1);
                    Debug.Log("0");
                }
                
            }
            else
            {
                float i = 0.9f - (body.transform.position.x - rightHand.transform.position.x);
                leftHand.GetComponent<Rigidbody>().AddForce(Vector3.up * upForce*0.75f);
                body.GetComponent<Rigidbody>().AddForce(new Vector3(i, 1, 0) * upForce*1);
            }
            
            bodyBox.transform.position = body.transform.position;
            // The angle is 0 when the body hangs straight below the fixed hand. At angle 60,
            // zhijiaoup is 10, so the box eases toward 70 degrees about Z and the legs get 10/3
            // and 10/4. Below 40 degrees, zhijiaoup turns negative and the extra tilt reverses.
            float angle = Vector3.Angle(Vector3.down, (body.transform.position - rightHand.transform.position).normalized);
            float zhijiaoup = (angle - 40) / 2;
            // Inside FixedUpdate, Time.deltaTime returns the fixed step, so at 0.02 the factor is
            // 0.6 and the box covers 60% of the remaining rotation each step. Lerp clamps factors
            // above 1.
            bodyBox.transform.rotation = Quaternion.Lerp(bodyBox.transform.rotation, Quaternion.Euler(new Vector3(0, 0, angle + zhijiaoup)), Time.deltaTime * 30);
            leftLegBox.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, zhijiaoup / 3));
            RightLegBox.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, zhijiaoup / 4));
        }
        else if (fixHand == PlayerCtrl.GuDingHand.LEFT)//右手运动
        {
            if (rightHand.GetComponent<Rigidbody>().velocity.y < 0)
            {
                if (rightHand.transform.position.y < leftHand.transform.position.y + 0.4f)
                {
                    rightHand.GetComponent<Rigidbody>().AddForce(Vector3.up * upForce*0.7f);
                    // On this side the sideways component is a fixed -0.4.
                    body.GetComponent<Rigidbody>().AddForce(new Vector3(-0.4f, 1, 0) * upForce*2);
                }
                
            }
            else
            {
                float i = -0.9f - (body.transform.position.x - leftHand.transform.position.x);
                Debug.Log(i);
                rightHand.GetComponent<Rigidbody>().AddForce(Vector3.up * upForce*0.75f);
                body.GetComponent<Rigidbody>().AddForce(new Vector3(-0.4f, 1, 0) * upForce*1.1f);
            }
            bodyBox.transform.position = body.transform.position;
            float angle = Vector3.Angle(Vector3.down, (body.transform.position - leftHand.transform.position).normalized);
            float zhijiaoup= (angle - 40) / 2;
            // This mirrors the left-hand branch: the tilts are negated, and the /3 and /4 leg
            // factors swap sides.
            bodyBox.transform.rotation = Quaternion.Lerp(bodyBox.transform.rotation, Quaternion.Euler(new Vector3(0, 0, -angle- zhijiaoup)), Time.deltaTime * 30);
            RightLegBox.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -zhijiaoup / 3));
            leftLegBox.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -zhijiaoup / 4));
        }
    }
	// Update is called once per frame
	void Update () {if (Input.GetMouseButtonDown(0))
        {
            ChangeHand();
        }
    }

    /// <summary>
    /// The mouse check stays in Update because GetMouseButtonDown is true only during the frame of
    /// the press, and a FixedUpdate could miss that frame.
    /// </summary>
    private void FixedUpdate()
    {
        move();
    }
}
