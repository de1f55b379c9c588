/*
 * Grows the play area in timed stages, spawning a tile and a trap at each child of pos, with the
 * prefabs chosen from the shape settings saved by the shop. Update counts time and advances idx
 * every roundTime seconds. changes then spawns the next ring and raises the camera index and the
 * player's MaxMovement. Player death sets isMaxLvl, which stops further stages.
 */
using UnityEngine;

public class PlatformLinearManager : MonoBehaviour {
	public GameObject TILES;
	public GameObject SPIKES;
	public GameObject pos;
    public GameObject cam;
	public GameObject player;
	public Transform[] tiles;
    public Transform[] traps;
	public int tileIDX = -1;
    public int trapIDX = -1;
    public int idx = -1;
	public float roundTime;
	float t;
	float roundTimer;
	public bool isMaxLvl = false;
	CamManager cm;
	PlayerMovementManager p;
	void Awake()
    {
        // Shape 3 also stores shapeTile 1, so fire traps come with tile prefab 1.
        trapIDX = PlayerPrefs.GetInt ("shapeSpike");
		tileIDX = PlayerPrefs.GetInt ("shapeTile");
		Vector3 a = pos.transform.GetChild (0).position;
    }
	// Use this for initialization
	void Start () {
		createObjects (1,4);
		roundTimer = roundTime;
		cm = cam.GetComponent<CamManager> ();
		p = player.GetComponent<PlayerMovementManager> ();
    }
	
	// Update is called once per frame
	void Update () {
		t += Time.deltaTime;
        // roundTimer is reset from t, so stages come roundTime seconds apart.
        if (t >= roundTimer && isMaxLvl == false)
		{
			idx++;
			changes();
			roundTimer = t + roundTime;
		}
		if (p.isDie == true)
		{
			isMaxLvl = true;
		}
		else if(idx <= 3){
			isMaxLvl = false;
		}
    }

    /// <summary>
    /// min and max are 1-based and inclusive over pos's children, so (5,9) uses children 4 to 8,
    /// which is five tiles. The tile show-up delays run 0, 0.2, 0.4 and so on.
    /// </summary>
    public void createObjects(int min , int max ){
   
        float s = 0;
        for (var i = min-1; i < max; i++)
        {
			Vector3 a = pos.transform.GetChild(i).position;
            Transform g = Instantiate(tiles[tileIDX], new Vector3(a.x, -1, a.z), Quaternion.identity) as Transform;
            g.GetComponent<TileShowUpAnimation>().delay = s;
            g.name = "tile";
            g.tag = "tile";
            g.transform.SetParent(TILES.transform);

            // Shape 3 makes fire at y 0 and shape 4 makes lightning at y 4; both are rotated, with
            // their first child sunk to y -5 and tagged. Any other shape makes a spike at y -5.
            if (trapIDX == 3)
            {
                g = Instantiate(traps[trapIDX], new Vector3(a.x, 0, a.z), Quaternion.identity) as Transform;
                g.eulerAngles = new Vector3(-90, 45, 0);
                g.GetChild(0).position = new Vector3(g.position.x, -5, g.position.z);
                g.gameObject.SetActive(true);
                g.transform.SetParent(SPIKES.transform);
                g.name = "fire";
                g.GetChild(0).tag = "fire";
            }
            else if (trapIDX == 4)
            {
                g = Instantiate(traps[trapIDX], new Vector3(a.x, 4, a.z), Quaternion.identity) as Transform;
                g.eulerAngles = new Vector3(-90, 45, 0);
                g.GetChild(0).position = new Vector3(g.position.x, -5, g.position.z);
                g.gameObject.SetActive(true);
                g.transform.SetParent(SPIKES.transform);
                g.name = "lightning";
                g.GetChild(0).tag = "lightning";
            }
            else
            {
                g = Instantiate(traps[trapIDX], new Vector3(a.x, -5, a.z), Quaternion.identity) as Transform;
                g.gameObject.SetActive(true);
                g.transform.SetParent(SPIKES.transform);
                g.name = "spike";
                g.tag = "spike";
            }

            s += 0.2f;
           
        }
    }	
		void changes()
		{
		// Start spawns the first 4 positions, and stages 1 to 3 add 5, 7 and 9, for 25 in all.
		// MaxMovement is idx+1, which runs from 1 up to 4.
		switch (idx) 
		{
			case 0:
				cm.idx = idx;
				p.MaxMovement = idx + 1;
				break;

			case 1:
				createObjects (5,9);
				cm.idx = idx;
				p.MaxMovement = idx + 1;
				break;
			case 2:
				createObjects (10,16);
				cm.idx = idx;
				p.MaxMovement = idx + 1;
				break;
			case 3:
				createObjects (17,25);
				cm.idx = idx;
				p.MaxMovement = idx + 1;
				isMaxLvl = true;
				break;
			}

		}
	public bool getIsDie()
	{
		return p.isDie;
	}
}
