/*
 * Grows its object's scale from zero to one at changeSpeed per second. Awake starts a run from
 * zero and StartChange restarts one; at speed 4 a run takes 0.25 seconds. At or past one the scale
 * snaps to exactly one and the run stops, and Z stays 1 while X and Y grow.
 */
using UnityEngine;

public class ScaleAnim : MonoBehaviour
{
    private float curScale;

    public float changeSpeed = 3;
    private bool isChange = true;

    void Awake()
    {
        isChange = true;
        curScale = 0;
        gameObject.transform.localScale = Vector3.zero;
    }

    void Update()
    {
        if (isChange)
        {
            curScale += changeSpeed * Time.deltaTime;
            if (curScale >= 1)
            {
                gameObject.transform.localScale = Vector3.one;
                isChange = false;
            }
            else
            {
                gameObject.transform.localScale = new Vector3(curScale, curScale, 1);
            }
        }
    }

    public void StartChange(float speed = 3)
    {
        isChange = true;
        curScale = 0;
        changeSpeed = speed;
    }
}
