/*
 * Tints a tile to follow a fire or lightning trap animation on the parent object, using the parent
 * material's _TintColor as the end color. Only the first tile this object touches is kept. While
 * the trap generates, the tile pulses between its own color and the end color; while active it
 * holds the end color; once idle it returns to its own color and the pulse timer restarts.
 */
using UnityEngine;

public class TileParticleAimation : MonoBehaviour
{
    private Renderer rend;
    private FireTrapAnimation fa;
    private LightingTrapAnimation la;
    private Color cStart, cEnd;
    private float t;
    private bool isOnce = true;
    private void Start()
    {
        // If the parent carries both components, LateUpdate uses only the fire one.
        if (transform.parent.GetComponent<FireTrapAnimation>() != null)
        {
            fa = transform.parent.GetComponent<FireTrapAnimation>();
        }
        else
        {
            fa = null;
        }

        if (transform.parent.GetComponent<LightingTrapAnimation>() != null)
        {
            la = transform.parent.GetComponent<LightingTrapAnimation>();
        }
        else
        {
            la = null;
        }
        cEnd = transform.parent.GetComponent<Renderer>().material.GetColor("_TintColor");
    }
    private void LateUpdate()
    {
        if (fa != null)
        {
            if (fa.isGenerating && rend != null)
            {
                t += Time.deltaTime;
                float lerp = Mathf.PingPong(t, fa.genratingTime) / fa.genratingTime;
                rend.material.color = Color.Lerp(cStart, cEnd, lerp);
            }
            else if (!fa.isGenerating && fa.isActivate && rend != null)
            {
                rend.material.color = cEnd;
            }
            else if (!fa.isActivate && !fa.isGenerating && rend != null)
            {
                rend.material.color = cStart;
                t = 0;
            }
        }
        else
        {
            if (la.isGenerating && rend != null)
            {
                t += Time.deltaTime;
                float lerp = Mathf.PingPong(t, la.genratingTime) / la.genratingTime;
                rend.material.color = Color.Lerp(cStart, cEnd, lerp);
            }
            else if (!la.isGenerating && la.isActivate && rend != null)
            {
                rend.material.color = cEnd;
            }
            else if (!la.isActivate && !la.isGenerating && rend != null)
            {
                rend.material.color = cStart;
                t = 0;
            }
        }
    }
    private void OnTriggerEnter(Collider c)
    {
        // isOnce keeps the first tile's renderer and start color, so later tiles touching this
        // object are ignored.
        if (c.tag == "tile" && isOnce)
        {
            rend = c.GetComponent<Renderer>();
            cStart = rend.material.color;
            isOnce = false;
        }
    }
}
