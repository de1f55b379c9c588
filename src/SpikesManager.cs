/*
 * Plays random patterns of trap animations on this object's children, on a clock t kept in Update.
 * When t passes tt (first startTime), getTraps rebuilds the patterns from the current children,
 * playback starts, and the next rebuild is set for one second past the platform manager's
 * roundTime. While playback is on, playRandomTraps runs at once and then every waitTime seconds,
 * picking one stored pattern and starting its marked traps. The PlayerPrefs key shapeSpike picks
 * which animation component is driven.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpikesManager : MonoBehaviour
{
    public GameObject plat;
    public float startTime = 3f;
    [Range(0.1f, 10f)]
    public float waitTime;

    public int min, max;
    public float gen;
    public float act;

    private List<GameObject> traps;
    private float t;
    private float tt;
    private float wt;

    private List<List<bool>> randomPlay = new List<List<bool>>();
    private List<bool> row = new List<bool>();

    public bool isPlayRandomTraps;

    private PlatformManager pm;
    void Start()
    {
        tt = startTime;
        pm = plat.GetComponent<PlatformManager>();
    }
    void Update()
    {
        t += Time.deltaTime;
        if (t >= tt)
        {
            getTraps();
            isPlayRandomTraps = true;
            // Example: at t = 3 with roundTime 10 the next rebuild is at 14; setting wt = t makes
            // the first pattern play in this same frame.
            tt = t + pm.roundTime + 1;
            wt = t;
        }
        if (isPlayRandomTraps && t >= wt)
        {
            playRandomTraps();
            wt = t + waitTime;
        }
    }
    void getTraps()
    {
        traps = new List<GameObject>();
        for (int i = 0; i < transform.childCount; i++)
            traps.Add(transform.GetChild(i).gameObject);
        randomPlay.Clear();
        int n = 0;
        // Builds one pattern per child, so there are as many patterns as traps; the integer
        // Random.Range excludes its upper bound, hence max + 1 (min 1, max 2 gives rows of 1 or 2
        // traps).
        for (int i = 0; i < traps.Count; i++)
        {
            // If max is larger than the number of traps, the row marks every trap.
            n = Random.Range(min, max + 1);
            row = new List<bool>();
            for (int k = 0; k < traps.Count; k++)
            {
                row.Add(false);
            }
            List<int> vidx = new List<int>();
            for (int k = 0; k < traps.Count; k++)
            {
                vidx.Add(k);
            }
            // Draws without replacement: each pass marks one remaining index at random and drops
            // it from vidx, so n distinct traps get marked; a negative n never reaches zero, so
            // the loop then runs until vidx is empty and marks every trap.
            for (; n != 0 && vidx.Count > 0; n--)
            {
                int idx = Random.Range(0, vidx.Count);
                row[vidx[idx]] = true;
                vidx.Remove(vidx[idx]);
            }
            randomPlay.Add(row);
        }
    }
    void playRandomTraps()
    {
        int idx = Random.Range(0, randomPlay.Count);
        List<bool>[] array = new List<bool>[1];
        randomPlay.CopyTo(idx, array, 0, 1);
        int n = -1;
        // n tracks the position in the row so it lines up with the same index in traps.
        foreach (var item in array[0])
        {
            n++;
            // shapeSpike below 3 drives SpikeAnimation, 3 drives FireTrapAnimation and 4 drives
            // LightingTrapAnimation; any other value starts nothing, and a trap already playing is
            // skipped with its timings untouched.
            if (item && PlayerPrefs.GetInt("shapeSpike") < 3 && !traps[n].gameObject.GetComponent<SpikeAnimation>().isPlaying)
            {
                traps[n].gameObject.GetComponent<SpikeAnimation>().genratingTime = gen;
                traps[n].gameObject.GetComponent<SpikeAnimation>().activateTime = act;
                traps[n].gameObject.GetComponent<SpikeAnimation>().play = true;
            }
            else if (item && PlayerPrefs.GetInt("shapeSpike") == 3 && !traps[n].gameObject.GetComponent<FireTrapAnimation>().isPlaying)
            {
                traps[n].gameObject.GetComponent<FireTrapAnimation>().genratingTime = gen;
                traps[n].gameObject.GetComponent<FireTrapAnimation>().activateTime = act;
                traps[n].gameObject.GetComponent<FireTrapAnimation>().play = true;
            }
            else if (item && PlayerPrefs.GetInt("shapeSpike") == 4 && !traps[n].gameObject.GetComponent<LightingTrapAnimation>().isPlaying)
            {
                traps[n].gameObject.GetComponent<LightingTrapAnimation>().genratingTime = gen;
                traps[n].gameObject.GetComponent<LightingTrapAnimation>().activateTime = act;
                traps[n].gameObject.GetComponent<LightingTrapAnimation>().play = true;
            }
        }
    }
    public void setValues(float wt, int mi, int ma, float g, float a)
    {
        this.waitTime = wt;
        this.max = ma;
        this.min = mi;
        this.gen = g;
        this.act = a;
    }

}
