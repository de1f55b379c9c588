/*
 * Moves the player one whole unit per input on the X/Z plane, kept between 0 and MaxMovement on
 * each axis, and handles dying, revival and coin pickup. Update recomputes which directions are
 * open, reads the arrow keys and ends the revive grace period. The public onU, onD, onL and onR
 * also serve swipe. Death comes from trap triggers or lightStrike particles, shrinks the player to
 * nothing and shows the game-over panel after dieingTime, with every timer measured against the
 * shared clock t.
 */
using UnityEngine;

public class PlayerMovementManager : MonoBehaviour {

    public int MaxMovement;

    public GameObject afterDie,pan_gameover;
    /// <summary>
    /// Open directions by index: 0 forward (+z), 1 back (-z), 2 left (-x), 3 right (+x).
    /// </summary>
    private bool[] isMove;
    public bool isDie;
    public float dieingTime;
    public int coins;
    private bool isSound;

    public float groundHeight = 0.3f;
    public GameObject uim;
    private UIManager ui;

    public float reviveTime;
    public bool isReviving;

    private float t;
    private float reviveTimer;
    private float dieingTimer;
    public Transform MSG;
    public Transform msg;

    private Vector3 scaleOfPlayer;

    void Awake()
    {
        GetComponent<MeshRenderer>().enabled = true;
        GetComponents<BoxCollider>()[0].enabled = true;
        GetComponents<BoxCollider>()[1].enabled = true;
        isReviving = false;
        // Captured before any death so the shrink can be undone after revival.
        scaleOfPlayer = transform.localScale;
    }

    void Start()
    {
        isMove = new bool[4];
        afterDie.SetActive(false);
        pan_gameover.SetActive(false);
        isSound = PlayerPrefs.GetInt("sound") == 1 ? true : false;
        ui = uim.GetComponent<UIManager>();
    }

    void Update()
    {
        t += Time.deltaTime;

        if (t >= dieingTimer&&isDie)
        {
            pan_gameover.SetActive(true);
        }

        if (isDie)
        {
            // A Lerp factor of 0.3 each frame closes 30% of the remaining gap, so a scale of 1
            // becomes 0.7, then 0.49, nearing but never exactly reaching the target.
            transform.localScale = Vector3.Lerp(transform.localScale, Vector3.zero, 0.3f);
        }
        else
        {
            transform.localScale = Vector3.Lerp(transform.localScale, scaleOfPlayer, 0.3f);
        }
        
        // These are exact float comparisons; moves are whole-unit steps, so a player starting on
        // whole coordinates lands exactly on 0 or MaxMovement.
        if (transform.position.x == 0)
        {
            isMove[2] = false;
        }
        else
        {
            isMove[2] = true;
        }

        if (transform.position.x == MaxMovement)
        {
            isMove[3] = false;
        }
        else
        {
            isMove[3] = true;
        }

        if (transform.position.z == 0)
        {
            isMove[1] = false;
        }
        else
        {
            isMove[1] = true;
        }

        if (transform.position.z == MaxMovement)
        {
            isMove[0] = false;
        }
        else
        {
            isMove[0] = true;
        }


        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            onU();
        }

        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            onD();
        }

        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            onL();
        }
        
        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            onR();
        }

        // Ends the grace period set in onReborn by turning both colliders back on.
        if(t>= reviveTimer&&isReviving)
        {
            isReviving = false;
            GetComponent<BoxCollider>().enabled = true;
            GetComponents<BoxCollider>()[0].enabled = true;
            GetComponents<BoxCollider>()[1].enabled = true;
        }

    }
    
    /// <summary>
    /// Spends one saved extra life if any remain; with none, nothing happens and the game-over
    /// panel stays. Colliders stay off for reviveTime seconds, so traps cannot trigger a new death
    /// during that time.
    /// </summary>
    public void onReborn()
    {
        if (PlayerPrefs.GetInt("power+1Life") > 0)
        {
            pan_gameover.SetActive(false);
            isDie = false;
            isReviving = true;
            afterDie.SetActive(false);
            PlayerPrefs.SetInt("power+1Life",PlayerPrefs.GetInt("power+1Life")-1);
            
            GetComponent<MeshRenderer>().enabled = true;
            GetComponents<BoxCollider>()[0].enabled = false;
            GetComponents<BoxCollider>()[1].enabled = false;
            reviveTimer = t + reviveTime;
            showMsg(1, "Used Power Life");
        }
    }

    void OnParticleCollision(GameObject g)
    {
        if(g.tag == "lightStrike")
        {
            isDie = true;

            afterDie.SetActive(true);
            afterDie.GetComponent<ParticleSystem>().Play();
            afterDie.transform.position = transform.position;
            // Unlike the trap trigger path, this one also turns off both colliders.
            GetComponents<BoxCollider>()[0].enabled = false;
            GetComponents<BoxCollider>()[1].enabled = false;
            dieingTimer = t + dieingTime;
        }
    }

    void OnTriggerEnter(Collider c)
    {
        if (c.tag == "spike"||c.tag == "fire")
        {
            isDie = true;

            afterDie.SetActive(true);
            afterDie.GetComponent<ParticleSystem>().Play();
            afterDie.transform.position = transform.position;
            dieingTimer = t + dieingTime;
        }
        if (c.tag == "coin")
        {
            playCoin();
            if (ui.isCoin2x)
            {
                // The payout is the whole part of the coin's t, with 0 counted as 1, doubled when
                // isCoin2x is set: a t of 3.7 gives 3, or 6 when doubled; 0.4 gives 1, or 2.
                coins += ((int)Mathf.Floor(c.GetComponent<coin>().t)==0?1:(int)Mathf.Floor(c.GetComponent<coin>().t)) * 2;
            }
            else
            {
                coins += (int)Mathf.Floor(c.GetComponent<coin>().t) == 0 ? 1 : (int)Mathf.Floor(c.GetComponent<coin>().t);
            }

            Destroy(c.gameObject);
        }
    }

    public void onU()
    {
        // The tap sound plays even when the move is blocked by an edge or by death.
        playTap();
        if (isMove[0]&&!isDie)
        {
            transform.position += Vector3.forward;
        }
    }

    public void onD()
    {
        playTap();
        if (isMove[1] && !isDie)
        {
            transform.position += Vector3.back;
        }
    }

    public void onL()
    {
        playTap();
        if (isMove[2] && !isDie)
        {
            transform.position += Vector3.left;
        }
    }

    public void onR()
    {
        playTap();
        if (isMove[3] && !isDie)
        {
            transform.position += Vector3.right;
        }
    }

    private void playTap()
    {
        if (isSound)
        {
            // The order of AudioSource components matters: the first is the tap sound, the second
            // the coin sound.
            GetComponents<AudioSource>()[0].Play();
        }
    }

    private void playCoin()
    {
        if (isSound)
        {
            GetComponents<AudioSource>()[1].Play();
        }
    }

    void showMsg(int row, string msg)
    {
        // Creates a copy of the msg prefab under the MSG parent and hands it the row and text.
        Transform desired = Instantiate(this.msg, MSG);
        desired.GetComponent<MessageAnimation>().setMSG(row, msg);
    }
}
