/*
 * Turns a board to the fixed z angle angleZ once StartRotate is called, easing it each frame and
 * snapping it into place when within 0.3 degrees. The direction helpers derive the final
 * orientation from the axes captured in Start, so they give the same result before, during and
 * after the turn.
 */
using UnityEngine;

public class RotateBoard : MonoBehaviour
{

    public float angleZ = 0;

    public bool isStartRotate = false;

    /// <summary>
    /// Cleared when the turn completes so Update stops, while isStartRotate stays true for IsStart.
    /// </summary>
    private bool startRotate = false;

    public bool isJumpOnThis = false;
    private Quaternion targetQuaternion;

    public float rotateSpeedSmooth = 8f;
    public float rotateSpeed = 10f;
    private float curRotateSpeed = 0f;

    private Vector3 startUpNormal;
    private Vector3 startRight;

    public bool IsJumpOnThis { get => isJumpOnThis; set => isJumpOnThis = value; }

    // Start is called before the first frame update
    void Start()
    {
        targetQuaternion = Quaternion.Euler(0f, 0f, angleZ);

        startUpNormal = transform.up;
        startRight = transform.right;
    }

    // Update is called once per frame
    void Update()
    {
        if (isStartRotate && startRotate)
        {
           
            
            // eulerAngles.z runs from 0 to 360, so a negative target is shifted; for example, -30
            // becomes 330.
            float targetAngle = angleZ >= 0 ? angleZ : 360 + angleZ;

            if (Mathf.Abs(Mathf.DeltaAngle(GetCurZRotate(), targetAngle)) > 0.3f)
            {
                Quaternion currentQuaternion = transform.rotation;
                // The factor deltaTime times rotateSpeed moves a fixed share of the remaining gap
                // each frame, about a sixth at 60 fps with speed 10, so the approach slows and
                // relies on the snap below.
                transform.rotation = Quaternion.Lerp(currentQuaternion, targetQuaternion, Time.deltaTime * rotateSpeed);
            }
            else
            {
                transform.rotation = targetQuaternion;

                startRotate = false;
            }
        }
        
    }

    public void StartRotate()
    {
        isStartRotate = true;
        startRotate = true;
    }

    public Vector3 GetFinishNormal()
    {
        return (Quaternion.AngleAxis(angleZ, Vector3.forward) * startUpNormal).normalized;
    }

    public Vector3 GetFinishMiniGrade()
    {

        Vector3 normal = Vector3.zero;
        // Positive angles use the start right vector reversed with z dropped; zero or negative
        // angles use it unchanged.
        if (angleZ > 0)
        {
             normal = Quaternion.AngleAxis(angleZ, Vector3.forward) * new Vector3(-startRight.x, -startRight.y,0f);
        }
        else
        {
            normal = Quaternion.AngleAxis(angleZ, Vector3.forward) * startRight;
        }

        return normal.normalized;
    }

    public bool IsStart()
    {
        return isStartRotate;
    }

    public float GetCurZRotate()
    {
        return transform.eulerAngles.z;
    }

}
