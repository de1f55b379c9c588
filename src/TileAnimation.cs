/*
 * Tints the tile this trap last touched to follow its SpikeAnimation: pulsing between the tile's
 * own color and the first child's color while generating, holding the child's color while active,
 * and restoring the tile's color when idle.
 */
using UnityEngine;

public class TileAnimation : MonoBehaviour
{
    private Renderer rend;
    private SpikeAnimation sa;
    private Color cStart, cEnd;
    private float t;
    private void Start()
    {
        sa = transform.gameObject.GetComponent<SpikeAnimation>();
        cEnd = transform.GetChild(0).gameObject.GetComponent<Renderer>().material.color;
    }
    private void LateUpdate()
    {
        if (sa.isGenerating && rend != null)
        {
            t += Time.deltaTime;
            // PingPong rises and falls over genratingTime: with 2 s, t = 3 gives 1, a lerp of 0.5.
            float lerp = Mathf.PingPong(t, sa.genratingTime) / sa.genratingTime;
            rend.material.color = Color.Lerp(cStart, cEnd, lerp);
        }
        else if (!sa.isGenerating && sa.isActivate && rend != null)
        {
            rend.material.color = cEnd;
        }
        else if (!sa.isActivate && !sa.isGenerating && rend != null)
        {
            rend.material.color = cStart;
            t = 0;
        }
    }
    private void OnTriggerEnter(Collider c)
    {
        if (c.tag == "tile")
        {
            rend = c.GetComponent<Renderer>();
            cStart = rend.material.color;
        }
    }
}
