/*
 * Moves a platform in two phases after SetStartTranslate hands it the player ball. First it slides
 * along x at xSpeed until within transOffset of targetXpos, snaps there, ends the ball's riding
 * state and zeroes the ball's x velocity. Then it eases to the z angle rotateAngle and sets
 * haveFinishAll. Other code polls HaveFinishTrans and HaveFinishAll to follow the progress.
 */
using UnityEngine;
using UnityEngine.UI;

public class TranslateBoard : MonoBehaviour
{

    /// <summary>
    /// Translate moves in local space, and the sign of xSpeed must point toward targetXpos for the
    /// slide to end.
    /// </summary>
    public float xSpeed = 1f;
    public float targetXpos = 0f;
    public bool isStartTrans = false;


    public bool isStartRotate = false;
    public float rotateAngle = 0f;
    public float rotateSpeed = 5f;

    private Quaternion targetQuaternion;

    private bool haveFinishTrans = false;
    public bool haveFinishAll = false;

    private bool isJumpOnThis = false;

    /// <summary>
    /// Stop distance for the slide; it needs to exceed one frame's step, e.g. speed 1 at 60 fps
    /// moves about 0.017 per frame.
    /// </summary>
    public float transOffset = 0.2f;
    public float rotateOffset = 0.2f;

    private GameObject playerBall;

    private float timer = 0;

    public bool HaveFinishTrans { get => haveFinishTrans; set => haveFinishTrans = value; }
    public bool IsJumpOnThis { get => isJumpOnThis; set => isJumpOnThis = value; }

    // Start is called before the first frame update
    void Start()
    {
        targetQuaternion = Quaternion.Euler(0f, 0f, rotateAngle);
    }

    // Update is called once per frame
    void Update()
    {
        if (isStartTrans)
        {
            float curXpos = transform.position.x;
            if (curXpos != targetXpos)
            {
                if (Mathf.Abs(curXpos - targetXpos) > transOffset)
                {
                    transform.Translate(xSpeed * Time.deltaTime, 0, 0);
                }
                else
                {
                    // 矫正误差位置
                    transform.position = new Vector3(targetXpos, transform.position.y, transform.position.z);

                    isStartTrans = false;

                    // If the player never landed here, the ball is released outright; if it did,
                    // the ball is released only when its y lies within two radii of the board,
                    // e.g. within 1 unit for radius 0.5.
                    if (!IsJumpOnThis)
                    {
                        if (playerBall != null)
                        {
                            Vector3 playerCurVelocity = playerBall.GetComponent<Rigidbody>().velocity;
                            playerBall.GetComponent<PlayerBall>().SetBeOnTranslate(false);
                            // Keeps the vertical and depth velocity but drops the x component
                            // carried over from the slide.
                            playerBall.GetComponent<Rigidbody>().velocity = new Vector3(0f, playerCurVelocity.y, playerCurVelocity.z);
                        }
                    }
                    else
                    {
                        if (playerBall != null)
                        {
                            PlayerBall playerBallScript = playerBall.GetComponent<PlayerBall>();

                            float playerYPos = playerBall.transform.position.y;
                            if (Mathf.Abs(playerYPos - transform.position.y) <= playerBallScript.radius * 2)
                            {
                                Vector3 playerCurVelocity = playerBall.GetComponent<Rigidbody>().velocity;
                                playerBall.GetComponent<PlayerBall>().SetBeOnTranslate(false);
                                playerBall.GetComponent<Rigidbody>().velocity = new Vector3(0f, playerCurVelocity.y, playerCurVelocity.z);
                            }
                           
                        }
                       
                    }


                    HaveFinishTrans = true;
                    isStartRotate = true;
                }
            }
            else
            {
                // A board already exactly at targetXpos skips the player handling and goes
                // straight to rotating.
                isStartTrans = false;
                isStartRotate = true;
            }

        }

        if (isStartRotate)
        {
            if (transform.rotation != targetQuaternion)
            {
                // Same shift as for eulerAngles.z; for example, rotateAngle -15 becomes 345 before
                // the 0.3 degree check.
                float targetAngle = rotateAngle  >=0 ?  rotateAngle : 360 + rotateAngle;

                if (Mathf.Abs(Mathf.DeltaAngle(GetCurZRotate(), targetAngle)) > 0.3f)
                {
                    Quaternion currentQuaternion = transform.rotation;
                    transform.rotation = Quaternion.Lerp(currentQuaternion, targetQuaternion, Time.deltaTime * rotateSpeed);
                }
                else
                {
                    transform.rotation = targetQuaternion;

                    haveFinishAll = true;
                    isStartRotate = false;

                }
            }
            else
            {
                // Already at the target rotation, so the board counts as finished at once.
                haveFinishAll = true;
                isStartRotate = false;
            }
        }

    }

    /// <summary>
    /// A null player is allowed; the slide then runs without touching any ball.
    /// </summary>
    public void SetStartTranslate(GameObject player)
    {
        playerBall = player;
        isStartTrans = true;
    }

    public bool HaveStartTranslate()
    {
        return isStartTrans;
    }

    public bool HaveFinishAll()
    {
        return haveFinishAll;
    }

    public float GetXSpeed()
    {
        return xSpeed;
    }

    public float GetCurZRotate()
    {
        return transform.eulerAngles.z;
    }

    /// <summary>
    /// Reads the live up axis, so the result changes while the board rotates.
    /// </summary>
    public Vector3 GetNormal()
    {
        return transform.up;
    }

}
