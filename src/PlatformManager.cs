/*
 * Runs a timed level progression. Start lays out the first four tiles with their traps and gives
 * SpikesManager its opening values. Update counts elapsed seconds, and each time roundTime passes
 * it advances idx and calls changes. changes reads the saved difficulty and adds tiles and traps
 * through createObjects, then pushes the round into the camera, the player's MaxMovement and
 * SpikesManager. Once round 3 sets isMaxLvl and 150 seconds have passed, changesHard gives
 * SpikesManager randomized values instead, and the player's isDie flag is read every frame to
 * pause rounds.
 */
using UnityEngine;

public class PlatformManager : MonoBehaviour {

    public GameObject TILES, SPIKES, pos, cam, player;
    /// <summary>
    /// Prefab arrays read at tileIDX and trapIDX, so every tile is tiles[tileIDX] and every trap is
    /// traps[trapIDX].
    /// </summary>
    public Transform[] tiles, traps;

    public int tileIDX = -1, trapIDX = -1;
    /// <summary>
    /// Starts at -1 so the first elapsed round increments it to 0 and runs case 0 of changes.
    /// </summary>
    public int idx = -1;
    public float roundTime;

    private float t;
    private float roundTimer;

    public bool isMaxLvl;
    public bool isHard;

    private CamManager cm;
    private PlayerMovementManager p;
    private SpikesManager sm;

    // Use this for initialization
    void Start () {
        // PlayerPrefs.GetInt returns 0 for an absent key, so an unsaved choice uses the first
        // prefab of each array; both must be read before createObjects runs.
        trapIDX = PlayerPrefs.GetInt("shapeSpike");
        tileIDX = PlayerPrefs.GetInt("shapeTile");
        createObjects(1, 4);
        roundTimer = roundTime;
        cm = cam.GetComponent<CamManager>();
        p = player.GetComponent<PlayerMovementManager>();
        sm = SPIKES.GetComponent<SpikesManager>();
        sm.setValues(4f, 1, 3, 3f, 1f);
    }
	
	// Update is called once per frame
	void Update () {
        t += Time.deltaTime;
        if (t >= roundTimer && !isMaxLvl&&!isHard)
        {
            idx++;
            changes();
            // Scheduling from t rather than from the old deadline means a round held back while
            // rounds are paused fires once instead of repeatedly catching up. With roundTime 30
            // and no deaths, rounds 0 to 3 fire at 30, 60, 90 and 120 seconds.
            roundTimer = t + roundTime;
        }
        if(t>=150 && !isHard)
        {
            isHard = true;
        }
        // Hard-phase rounds need both flags, so they run only while isMaxLvl is set, either by
        // round 3 or by the player being dead.
        if (t >= roundTimer && isHard&&isMaxLvl)
        {
            changesHard();
            roundTimer = t + roundTime;
        }
        // Holding isMaxLvl true while the player is dead keeps rounds from advancing. It is
        // cleared again after revival only while idx is below 3, so the flag set in round 3 stays
        // and the hard phase can begin.
        if(p.isDie)
        {
            isMaxLvl = true;
        }else if (idx < 3)
        {
            isMaxLvl = false;
        }
	}

    /// <summary>
    /// Spawns one tile and one trap at each child of pos from index min-1 through max-1, so
    /// createObjects(5, 9) uses children 4 to 8 and makes five of each. Each tile's show-up delay
    /// is 0.2 more than the previous one: 0, 0.2, 0.4, 0.6 and 0.8 for five tiles.
    /// </summary>
    void createObjects(int min,int max)
    {
        float delay = 0f;
        for (int i = min-1; i < max; i++)
        {
            Vector3 n = pos.transform.GetChild(i).position;
            Transform desired = Instantiate(tiles[tileIDX], new Vector3(n.x, -1f, n.z), Quaternion.identity);
            desired.transform.GetComponent<TileShowUpAnimation>().delay = delay;
            desired.name = "tile";
            desired.tag = "tile";
            desired.SetParent(TILES.transform);
            // Trap prefabs 3 and 4 sit above ground, are turned to (-90, 45, 0), have their first
            // child lowered to y -5 and carry the tag on that child; any other index puts the
            // whole trap at y -5 with the tag on the root. The "spike" and "fire" tags are the
            // ones PlayerMovementManager dies on.
            if (trapIDX == 3)
            {
                desired = Instantiate(traps[trapIDX], new Vector3(n.x, 0f, n.z), Quaternion.identity);
                desired.eulerAngles = new Vector3(-90f, 45f, 0f);
                desired.GetChild(0).position = new Vector3(desired.position.x,-5f,desired.position.z);
                desired.gameObject.SetActive(true);
                desired.SetParent(SPIKES.transform);
                desired.name = "fire";
                desired.GetChild(0).tag = "fire";
            }else if (trapIDX == 4)
            {
                desired = Instantiate(traps[trapIDX], new Vector3(n.x, 4f, n.z), Quaternion.identity);
                desired.eulerAngles = new Vector3(-90f, 45f, 0f);
                desired.GetChild(0).position = new Vector3(desired.position.x, -5f, desired.position.z);
                desired.gameObject.SetActive(true);
                desired.SetParent(SPIKES.transform);
                desired.name = "lightning";
                desired.GetChild(0).tag = "lightning";
            }
            else
            {
                desired = Instantiate(traps[trapIDX], new Vector3(n.x, -5f, n.z), Quaternion.identity);
                desired.gameObject.SetActive(true);
                desired.SetParent(SPIKES.transform);
                desired.name = "spike";
                desired.tag = "spike";
            }
            delay += .2f;
        }
    }
    void changes()
    {
        // Every difficulty follows the same pattern per round: cases 1 to 3 add tiles 5-9, 10-16
        // and 17-25, giving 4, 9, 16 and 25 tiles in total, cm.idx takes the round and MaxMovement
        // becomes round + 1; only the setValues arguments differ. A difficulty outside 0 to 2
        // changes nothing.
        if (PlayerPrefs.GetInt("difficulty") == 0)
        {
            switch (idx)
            {
                case 0:
                    cm.idx = (idx);
                    p.MaxMovement = (idx + 1);
                    sm.setValues(5f,1,2,3f,1.5f);
                    break;
                case 1:
                    createObjects(5, 9);
                    cm.idx = (idx);
                    p.MaxMovement = (idx + 1);
                    sm.setValues(4f, 4, 6, 3f, 1.5f);
                    break;
                case 2:
                    createObjects(10, 16);
                    cm.idx = (idx);
                    p.MaxMovement = (idx + 1);
                    sm.setValues(3f, 11, 15, 3f, 1.25f);
                    break;
                case 3:
                    createObjects(17, 25);
                    cm.idx = (idx);
                    p.MaxMovement = (idx + 1);
                    sm.setValues(2.5f, 18, 24, 2.5f, 1f);
                    // Setting isMaxLvl ends the normal rounds, so idx never passes 3.
                    isMaxLvl = true;
                    break;
                default:
                    break;
            }
        }else if (PlayerPrefs.GetInt("difficulty") == 1)
        {
            switch (idx)
            {
                case 0:
                    cm.idx = (idx);
                    p.MaxMovement = (idx + 1);
                    sm.setValues(3, 1, 3, 3f, 1f);
                    break;
                case 1:
                    createObjects(5, 9);
                    cm.idx = (idx);
                    p.MaxMovement = (idx + 1);
                    sm.setValues(3, 3, 8, 3f, 1.5f);
                    break;
                case 2:
                    createObjects(10, 16);
                    cm.idx = (idx);
                    p.MaxMovement = (idx + 1);
                    sm.setValues(2, 10, 15, 2f, 1f);
                    break;
                case 3:
                    createObjects(17, 25);
                    cm.idx = (idx);
                    p.MaxMovement = (idx + 1);
                    sm.setValues(1.5f, 15, 24, 2f, 1f);
                    isMaxLvl = true;
                    break;
                default:
                    break;
            }
        }else if (PlayerPrefs.GetInt("difficulty") == 2)
        {
            switch (idx)
            {
                case 0:
                    cm.idx = (idx);
                    p.MaxMovement = (idx + 1);
                    sm.setValues(3.5f, 2, 3, 2.5f, 1.5f);
                    break;
                case 1:
                    createObjects(5, 9);
                    cm.idx = (idx);
                    p.MaxMovement = (idx + 1);
                    sm.setValues(3, 6, 8, 3f, 1.5f);
                    break;
                case 2:
                    createObjects(10, 16);
                    cm.idx = (idx);
                    p.MaxMovement = (idx + 1);
                    sm.setValues(2, 12, 15, 2f, 1f);
                    break;
                case 3:
                    createObjects(17, 25);
                    cm.idx = (idx);
                    p.MaxMovement = (idx + 1);
                    sm.setValues(1.5f, 20, 24, 2f, 1f);
                    isMaxLvl = true;
                    break;
                default:
                    break;
            }
        }
    }

    void changesHard()
    {
        // Unity's integer Random.Range excludes its upper bound, so the second argument is 20 or
        // 21 and the third 23 or 24; the float range from 1.0 to 1.5 includes both ends.
        sm.setValues(Random.Range(1.0f,1.5f), Random.Range(20,22),Random.Range(23,25),1f, .5f);
    }
}
