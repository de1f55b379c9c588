/*
 * Drives a spike through a loop of three states. It rests at y -1, then shows a hint at y -0.8 for
 * genratingTime seconds, then rises toward y 0 for activateTime seconds, then sinks back to rest.
 * Setting play from outside starts one cycle. FixedUpdate advances the clock t and sets the first
 * deadline, while LateUpdate runs the state machine. At each state change it plays the first or
 * second AudioSource, but only when sound is on in PlayerPrefs.
 */
using UnityEngine;

public class SpikeAnimation : MonoBehaviour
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
    Status state;
    Vector3 IDL;
    Vector3 GEN;
    Vector3 ACT;

    float t;
    float G1;
    float G2;
    bool isSound;
    private void Start()
    {
        t = Time.time;
        state = Status.IDLE;
        ACT = GEN = IDL = transform.position;

        IDL.y = -1f;
        GEN.y = -.8f;
        ACT.y = 0;
        play = false;
        isPlaying = false;
        isActivate = false;
        isGenerating = false;

        isSound = PlayerPrefs.GetInt("sound") == 1 ? true : false;
    }
    void FixedUpdate()
    {
        // t starts at Time.time. Inside FixedUpdate, deltaTime returns the fixed step, so
        // deadlines G1 and G2 are measured on this clock rather than on Time.time.
        t += Time.deltaTime;

        if (play)
        {
            state = Status.GEN;
            G1 = t + genratingTime;
            play = false;
            isPlaying = true;
        }
    }
    private void LateUpdate()
    {

        switch (state)
        {
            case Status.IDLE:
                // Lerp with a fixed fraction eases the spike down: with lerpSpeed 0.3, each frame
                // closes 30% of the remaining gap.
                transform.position = Vector3.Lerp(transform.position, IDL, lerpSpeed);
                
                break;
            case Status.GEN:
                isGenerating = true;
                transform.position = GEN;
                if (t >= G1)
                {
                    playAudio1();
                    G2 = t + activateTime;
                    isGenerating = false;
                    state = Status.ACTIVE;
                }
                break;
            case Status.ACTIVE:
                isActivate = true;
                transform.position = Vector3.Lerp(transform.position, ACT, lerpSpeed);
                if (t >= G2)
                {
                    playAudio2();
                    state = Status.IDLE;
                    isPlaying = false;
                    isActivate = false;
                }
                break;

        }

    }

    void playAudio1()
    {
        if (isSound)
        {
            GetComponents<AudioSource>()[0].Play();
        }
    }
   void playAudio2()
    {
        if (isSound)
        {
            GetComponents<AudioSource>()[1].Play();
        }
    }

    enum Status
    {
        IDLE,GEN,ACTIVE
    }
}
