using UnityEngine;

/// <summary>
/// Fire trap cycle, as SpikeAnimation's: setting play raises child 0, the tagged box, to a peek
/// height for genratingTime, then to the active height for activateTime with a sound at each step,
/// and the effect plays while it is active; then the box sinks back to idle.
/// </summary>
public class FireTrapAnimation : MonoBehaviour
{
    public float lerpSpeed = .3f;
    [Range(.1f, 10f)]
    public float genratingTime = .1f;
    [Range(.1f, 5f)]
    public float activateTime = .1f;
    public bool play;
    public bool isPlaying;
    public bool isGenerating;
    public bool isActivate;
    /// <summary>
    /// Plays while the trap is active: the root's flames for fire, the strike of child 1 for
    /// lightning.
    /// </summary>
    public ParticleSystem effect;
    Status state;
    /// <summary>
    /// World Y heights of child 0 per state are idle -1, peek -0.8 and active 0.
    /// </summary>
    Vector3 IDL;
    Vector3 GEN;
    Vector3 ACT;
    Transform box;

    float t;
    float G1;
    float G2;
    bool isSound;
    void Start()
    {
        box = transform.GetChild(0);
        state = Status.IDLE;
        ACT = GEN = IDL = box.position;

        IDL.y = -1f;
        GEN.y = -.8f;
        ACT.y = 0;

        isSound = PlayerPrefs.GetInt("sound") == 1 ? true : false;
    }
    void FixedUpdate()
    {
        t += Time.deltaTime;

        if (play)
        {
            state = Status.GEN;
            G1 = t + genratingTime;
            play = false;
            isPlaying = true;
        }
    }
    void LateUpdate()
    {
        switch (state)
        {
            case Status.IDLE:
                box.position = Vector3.Lerp(box.position, IDL, lerpSpeed);
                break;
            case Status.GEN:
                isGenerating = true;
                box.position = GEN;
                if (t >= G1)
                {
                    playAudio(0);
                    G2 = t + activateTime;
                    isGenerating = false;
                    state = Status.ACTIVE;
                    effect.Play();
                }
                break;
            case Status.ACTIVE:
                isActivate = true;
                box.position = Vector3.Lerp(box.position, ACT, lerpSpeed);
                if (t >= G2)
                {
                    playAudio(1);
                    state = Status.IDLE;
                    isPlaying = false;
                    isActivate = false;
                    effect.Stop();
                }
                break;
        }
    }

    void playAudio(int i)
    {
        if (isSound)
        {
            GetComponents<AudioSource>()[i].Play();
        }
    }

    enum Status
    {
        IDLE,GEN,ACTIVE
    }
}
