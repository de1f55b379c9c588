/*
 * Sets off idle traps that overlap this trigger object. On entering, and on every physics step
 * while staying, a collider tagged spike, fire or lightning has its trap animation started with
 * generating time ge and active time ac, but only when that trap is not playing, generating or
 * active. Spike traps carry SpikeAnimation on the collider itself, while fire and lightning traps
 * carry their animation on the collider's parent.
 */
using UnityEngine;

public class Trigger : MonoBehaviour
{
    /// <summary>
    /// Generating time given to each trap started here; SpikesLinearManager sets it from the
    /// difficulty.
    /// </summary>
    public float ge;
    /// <summary>
    /// Active time given to each started trap, also set by SpikesLinearManager.
    /// </summary>
    public float ac;
    void OnTriggerEnter(Collider c)
    {
        // Checking all three flags leaves a trap alone for its whole cycle, so its running timings
        // are not overwritten.
        if (c.tag == "spike" && !c.GetComponent<SpikeAnimation>().isPlaying && !c.GetComponent<SpikeAnimation>().isGenerating && !c.GetComponent<SpikeAnimation>().isActivate)
        {
            c.GetComponent<SpikeAnimation>().activateTime = ac;
            c.GetComponent<SpikeAnimation>().genratingTime = ge;
            c.GetComponent<SpikeAnimation>().play = true;
        }
        if (c.tag == "fire" && !c.transform.parent.GetComponent<FireTrapAnimation>().isPlaying && !c.transform.parent.GetComponent<FireTrapAnimation>().isGenerating && !c.transform.parent.GetComponent<FireTrapAnimation>().isActivate)
        {
            c.transform.parent.GetComponent<FireTrapAnimation>().activateTime = ac;
            c.transform.parent.GetComponent<FireTrapAnimation>().genratingTime = ge;
            c.transform.parent.GetComponent<FireTrapAnimation>().play = true;
        }
        if (c.tag == "lightning" && !c.transform.parent.GetComponent<LightingTrapAnimation>().isPlaying && !c.transform.parent.GetComponent<LightingTrapAnimation>().isGenerating && !c.transform.parent.GetComponent<LightingTrapAnimation>().isActivate)
        {
            c.transform.parent.GetComponent<LightingTrapAnimation>().activateTime = ac;
            c.transform.parent.GetComponent<LightingTrapAnimation>().genratingTime = ge;
            c.transform.parent.GetComponent<LightingTrapAnimation>().play = true;
        }
    }
    /// <summary>
    /// Repeats the entry checks while the overlap lasts, so a trap that finishes its cycle under
    /// the trigger starts again without leaving and re-entering.
    /// </summary>
    void OnTriggerStay(Collider c)
    {
        if (c.tag == "spike" && !c.GetComponent<SpikeAnimation>().isPlaying && !c.GetComponent<SpikeAnimation>().isGenerating && !c.GetComponent<SpikeAnimation>().isActivate)
        {
            c.GetComponent<SpikeAnimation>().activateTime = ac;
            c.GetComponent<SpikeAnimation>().genratingTime = ge;
            c.GetComponent<SpikeAnimation>().play = true;
        }
        if (c.tag == "fire" && !c.transform.parent.GetComponent<FireTrapAnimation>().isPlaying && !c.transform.parent.GetComponent<FireTrapAnimation>().isGenerating && !c.transform.parent.GetComponent<FireTrapAnimation>().isActivate)
        {
            c.transform.parent.GetComponent<FireTrapAnimation>().activateTime = ac;
            c.transform.parent.GetComponent<FireTrapAnimation>().genratingTime = ge;
            c.transform.parent.GetComponent<FireTrapAnimation>().play = true;
        }
        if (c.tag == "lightning" && !c.transform.parent.GetComponent<LightingTrapAnimation>().isPlaying && !c.transform.parent.GetComponent<LightingTrapAnimation>().isGenerating && !c.transform.parent.GetComponent<LightingTrapAnimation>().isActivate)
        {
            c.transform.parent.GetComponent<LightingTrapAnimation>().activateTime = ac;
            c.transform.parent.GetComponent<LightingTrapAnimation>().genratingTime = ge;
            c.transform.parent.GetComponent<LightingTrapAnimation>().play = true;
        }
    }
}
