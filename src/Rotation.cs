/*
 * Spins the object in LateUpdate, in degrees per second, around each axis whose x, y or z flag is
 * set, turning on all of them at the same rate. Setting isReset returns the object to the rotation
 * saved in Start and then stops it. Setting isStop clears all three axis flags for one frame and
 * then clears itself, so rotation resumes only when a flag is set again.
 */
using UnityEngine;

public class Rotation : MonoBehaviour
{
    public bool x;
    public bool y;
    public bool z;
    public float speed;
    public bool isStop;
    public bool isReset;
    Vector3 r;
    Quaternion resetRotate;
    private void Start()
    {
        resetRotate = transform.rotation;
    }

    void LateUpdate()
    {

        if (isReset)
        {
            // isReset also sets isStop so that the stop branch below runs in the same frame. That
            // branch clears the axis flags and leaves r at zero.
            isStop = true;

            transform.rotation = resetRotate;
            isReset = false;
            r = Vector3.zero;
        }
        if (isStop)
        {
            x = y = z = false;
            r = Vector3.zero;
            isStop = false;
        }
        else if (x && y && z)
        {
            // The step is scaled by deltaTime, so speed 90 at 50 fps turns 1.8 degrees per frame,
            // or 90 degrees per second.
            r = new Vector3(Time.deltaTime * speed, Time.deltaTime * speed, Time.deltaTime * speed);
        }
        else if (x && y)
        {
            r = new Vector3(Time.deltaTime * speed, Time.deltaTime * speed, 0);
        }
        else if (x && z)
        {
            r = new Vector3(Time.deltaTime * speed, 0, Time.deltaTime * speed);
        }
        else if (y && z)
        {
            r = new Vector3(0, Time.deltaTime * speed, Time.deltaTime * speed);
        }
        else if (x)
        {
            r = new Vector3(Time.deltaTime * speed, 0, 0);
        }
        else if (y)
        {
            r = new Vector3(0, Time.deltaTime * speed, 0);
        }
        else if (z)
        {
            r = new Vector3(0, 0, Time.deltaTime * speed);
        }
        else
        {
            r = Vector3.zero;
        }


        transform.Rotate(r);

    }
}
