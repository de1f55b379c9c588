/*
 * Waits delay seconds, then slides the object straight toward height zero at speed units per
 * second, keeping x and z.
 */
using UnityEngine;

public class TileShowUpAnimation : MonoBehaviour
{
    public float speed;
    public float delay;
    private float t;
    void Update()
    {
        t += Time.deltaTime;
    }
    void FixedUpdate()
    {
        if (t >= delay)
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x, 0, transform.position.z), Time.deltaTime * speed);
    }
}
