/*
 * Moves a set of trigger objects after the player so that traps under them go off. Start hides the
 * four line triggers, gives all five Trigger components generating and active times from the
 * difficulty setting, and turns on AntiTrigger. After startTime seconds Update switches into
 * follow mode and from then on calls changes once per platform round, which picks the active
 * triggers, the follow trigger's size and the chase speed from the difficulty and the platform's
 * idx. Each frame in follow mode the follow trigger chases the player's x and z, and the four line
 * triggers track the player along the board's edges at half that speed.
 */
using UnityEngine;

public class SpikesLinearManager : MonoBehaviour
{
    public Transform player;
    public float startTime = 3f;
    public GameObject plat;
    public float speed;
    private float t;
    private float tt;

    /// <summary>
    /// Set by Update once startTime has passed; until then no trigger moves.
    /// </summary>
    public bool isFollow;

    public Transform AntiTrigger;
    public Transform t_follow;
    /// <summary>
    /// t_h_left and t_h_right run along x = 0 and x = MaxMovement following the player's z;
    /// t_v_down and t_v_up run along z = 0 and z = MaxMovement following the player's x.
    /// </summary>
    public Transform t_h_left;
    public Transform t_h_right;
    public Transform t_v_down;
    public Transform t_v_up;

    private PlatformLinearManager p;
    void Start()
    {
        // t is still zero here, so follow mode begins startTime seconds after this component
        // starts.
        tt = t + startTime;
        p = plat.GetComponent<PlatformLinearManager>();
        t_h_left.gameObject.SetActive(false);
        t_h_right.gameObject.SetActive(false);
        t_v_down.gameObject.SetActive(false);
        t_v_up.gameObject.SetActive(false);
        // Difficulty 0, 1 and 2 give generating/active times of 3/1, 2/1 and 1.5/0.75 seconds; any
        // other value leaves the Triggers' own values.
        switch (PlayerPrefs.GetInt("difficulty"))
        {
            case 0:
                setAllTrigger(3f, 1f);
                break;
            case 1:
                setAllTrigger(2f, 1f);
                break;
            case 2:
                setAllTrigger(1.5f, 0.75f);
                break;
        }
        AntiTrigger.gameObject.SetActive(true);

    }
    /// <summary>
    /// Writes the same generating time g and active time a into the Trigger on each of the five
    /// trigger objects.
    /// </summary>
    void setAllTrigger(float g, float a)
    {
        t_h_left.GetComponent<Trigger>().ge = g;
        t_h_right.GetComponent<Trigger>().ge = g;
        t_v_down.GetComponent<Trigger>().ge = g;
        t_v_up.GetComponent<Trigger>().ge = g;
        t_follow.GetComponent<Trigger>().ge = g;

        t_h_left.GetComponent<Trigger>().ac = a;
        t_h_right.GetComponent<Trigger>().ac = a;
        t_v_down.GetComponent<Trigger>().ac = a;
        t_v_up.GetComponent<Trigger>().ac = a;
        t_follow.GetComponent<Trigger>().ac = a;

    }
    void Update()
    {
        t += Time.deltaTime;
        // On the first pass tt drops back to zero, so the next check also holds in this frame,
        // changes runs twice, and tt becomes roundTime. Later calls fall at multiples of roundTime
        // counted from zero: startTime 3 and roundTime 10 give calls at 3, 10, 20 and so on.
        if (t >= tt && !isFollow)
        {
            isFollow = true;
            changes();
            tt = tt - startTime;
        }
        if (t >= tt && isFollow)
        {
            changes();
            tt = tt + p.roundTime;
        }
        if (isFollow)
        {
            // All targets sit at y = -1; the follow trigger moves at the full speed set by
            // changes.
            Vector3 follow = new Vector3(player.transform.position.x, -1, player.transform.position.z);
            t_follow.transform.position = Vector3.MoveTowards(t_follow.transform.position, follow, speed * Time.deltaTime);
            follow = new Vector3(0, -1, player.transform.position.z);
            // The left and right triggers stop moving while the player's z is exactly 0 or 4, and
            // the down and up triggers likewise for x.
            if (follow.z != 0 && follow.z != 4)
                t_h_left.transform.position = Vector3.MoveTowards(t_h_left.transform.position, follow, (speed / 2) * Time.deltaTime);
            follow = new Vector3(player.gameObject.GetComponent<PlayerMovementManager>().MaxMovement, -1, player.transform.position.z);
            if (follow.z != 0 && follow.z != 4)
                t_h_right.transform.position = Vector3.MoveTowards(t_h_right.transform.position, follow, (speed / 2) * Time.deltaTime);
            follow = new Vector3(player.transform.position.x, -1, 0);
            if (follow.x != 0 && follow.x != 4)
                t_v_down.transform.position = Vector3.MoveTowards(t_v_down.transform.position, follow, (speed / 2) * Time.deltaTime);
            follow = new Vector3(player.transform.position.x, -1, player.gameObject.GetComponent<PlayerMovementManager>().MaxMovement);
            if (follow.x != 0 && follow.x != 4)
                t_v_up.transform.position = Vector3.MoveTowards(t_v_up.transform.position, follow, (speed / 2) * Time.deltaTime);
        }
    }
    /// <summary>
    /// Sets the layout for the current round from difficulty and p.idx. idx 0 turns on the follow
    /// trigger and hides the rest; the other cases set only the line triggers and leave the follow
    /// trigger as it was: 1 hides all four, 2 shows left and right, 3 shows all four. Size s and
    /// speed never shrink as idx or difficulty rises. A difficulty outside 0 to 2 or an idx outside
    /// 0 to 3 leaves everything unchanged.
    /// </summary>
    void changes()
    {
        if (PlayerPrefs.GetInt("difficulty") == 0)
        {
            // Easy: follow trigger from 0.5 to 1.5 in size, speed from 1 to 1.5.
            switch (p.idx)//easy
            {
                case 0:
                    t_follow.gameObject.SetActive(true);
                    t_h_left.gameObject.SetActive(false);
                    t_h_right.gameObject.SetActive(false);
                    t_v_down.gameObject.SetActive(false);
                    t_v_up.gameObject.SetActive(false);
                    // s is declared in the first case but is in scope for the whole switch, so
                    // later cases only assign it.
                    float s = .5f;
                    speed = 1;
                    t_follow.localScale = new Vector3(s, s, s);
                    break;
                case 1:
                    t_h_left.gameObject.SetActive(false);
                    t_h_right.gameObject.SetActive(false);
                    t_v_down.gameObject.SetActive(false);
                    t_v_up.gameObject.SetActive(false);
                    s = 1f;
                    speed = 1f;
                    t_follow.localScale = new Vector3(s, s, s);
                    break;
                case 2:
                    t_h_left.gameObject.SetActive(true);
                    t_h_right.gameObject.SetActive(true);
                    t_v_down.gameObject.SetActive(false);
                    t_v_up.gameObject.SetActive(false);
                    s = 1f;
                    speed = 1.5f;
                    t_follow.localScale = new Vector3(s, s, s);
                    break;
                case 3:
                    t_h_left.gameObject.SetActive(true);
                    t_h_right.gameObject.SetActive(true);
                    t_v_down.gameObject.SetActive(true);
                    t_v_up.gameObject.SetActive(true);
                    s = 1.5f;
                    speed = 1.5f;
                    t_follow.localScale = new Vector3(s, s, s);
                    break;
            }
        }
        else if (PlayerPrefs.GetInt("difficulty") == 1)
        {
            // Medium: follow trigger from 0.5 to 2 in size, speed from 1 to 2.
            switch (p.idx)//medium
            {
                case 0:
                    t_follow.gameObject.SetActive(true);
                    t_h_left.gameObject.SetActive(false);
                    t_h_right.gameObject.SetActive(false);
                    t_v_down.gameObject.SetActive(false);
                    t_v_up.gameObject.SetActive(false);
                    float s = .5f;
                    speed = 1f;
                    t_follow.localScale = new Vector3(s, s, s);
                    break;
                case 1:
                    t_h_left.gameObject.SetActive(false);
                    t_h_right.gameObject.SetActive(false);
                    t_v_down.gameObject.SetActive(false);
                    t_v_up.gameObject.SetActive(false);
                    s = 1.5f;
                    speed = 1f;
                    t_follow.localScale = new Vector3(s, s, s);
                    break;
                case 2:
                    t_h_left.gameObject.SetActive(true);
                    t_h_right.gameObject.SetActive(true);
                    t_v_down.gameObject.SetActive(false);
                    t_v_up.gameObject.SetActive(false);
                    s = 2f;
                    speed = 1.5f;
                    t_follow.localScale = new Vector3(s, s, s);
                    break;
                case 3:
                    t_h_left.gameObject.SetActive(true);
                    t_h_right.gameObject.SetActive(true);
                    t_v_down.gameObject.SetActive(true);
                    t_v_up.gameObject.SetActive(true);
                    s = 2f;
                    speed = 2f;
                    t_follow.localScale = new Vector3(s, s, s);
                    break;
            }
        }
        else if (PlayerPrefs.GetInt("difficulty") == 2)
        {
            // Hard: follow trigger from 1 to 2.2 in size, speed from 2 to 2.6.
            switch (p.idx)//hard
            {
                case 0:
                    t_follow.gameObject.SetActive(true);
                    t_h_left.gameObject.SetActive(false);
                    t_h_right.gameObject.SetActive(false);
                    t_v_down.gameObject.SetActive(false);
                    t_v_up.gameObject.SetActive(false);
                    float s = 1;
                    speed = 2f;
                    t_follow.localScale = new Vector3(s, s, s);
                    break;
                case 1:
                    t_h_left.gameObject.SetActive(false);
                    t_h_right.gameObject.SetActive(false);
                    t_v_down.gameObject.SetActive(false);
                    t_v_up.gameObject.SetActive(false);
                    s = 1.5f;
                    speed = 2.3f;
                    t_follow.localScale = new Vector3(s, s, s);
                    break;
                case 2:
                    t_h_left.gameObject.SetActive(true);
                    t_h_right.gameObject.SetActive(true);
                    t_v_down.gameObject.SetActive(false);
                    t_v_up.gameObject.SetActive(false);
                    s = 2f;
                    speed = 2.5f;
                    t_follow.localScale = new Vector3(s, s, s);
                    break;
                case 3:
                    t_h_left.gameObject.SetActive(true);
                    t_h_right.gameObject.SetActive(true);
                    t_v_down.gameObject.SetActive(true);
                    t_v_up.gameObject.SetActive(true);
                    s = 2.2f;
                    speed = 2.6f;
                    t_follow.localScale = new Vector3(s, s, s);
                    break;
            }
        }
    }
}
