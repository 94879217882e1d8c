/*
 * Once SetStart is called, eases the board each frame toward a fixed rotation of rotateZ degrees
 * about z.
 */
using UnityEngine;

public class StartBoard : MonoBehaviour
{

    private bool isStart = false;
    private Quaternion targetQuaternion;

    public float rotateZ = 20f;
    public float rotateSpeed = 5f;

    // Start is called before the first frame update
    void Start()
    {
        targetQuaternion = Quaternion.Euler(0f, 0f, rotateZ);
    }

    // Update is called once per frame
    void Update()
    {
        if (isStart)
        {
            // Unity's quaternion inequality is approximate, so easing stops once the rotation is
            // close enough; there is no final snap.
            if (transform.rotation != targetQuaternion)
            {
                Quaternion currentQuaternion = transform.rotation;
                transform.rotation = Quaternion.Lerp(currentQuaternion, targetQuaternion, Time.deltaTime * rotateSpeed);
            }
        }
    }

    public void SetStart()
    {
        isStart = true;
    }
}
