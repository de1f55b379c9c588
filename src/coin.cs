using UnityEngine;

/// <summary>
/// A coin on the board. t is the seconds it has lain there; the player's pickup turns its whole
/// part into the coin's worth.
/// </summary>
public class coin : MonoBehaviour
{
    public float t;

    void Update()
    {
        t += Time.deltaTime;
    }
}
