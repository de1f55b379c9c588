using UnityEngine;

/// <summary>
/// Eases the camera toward the place it holds for round idx; the platform managers set idx each
/// round, so the camera moves out as the board grows.
/// </summary>
public class CamManager : MonoBehaviour
{
    public int idx;
    public float speed;
    public Vector3[] places;

    void LateUpdate()
    {
        transform.position = Vector3.Lerp(transform.position, places[idx], Time.deltaTime * speed);
    }
}
