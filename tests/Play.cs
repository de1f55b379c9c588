using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game as Program.Main does, from cleared PlayerPrefs, with typed commands. An Action
/// among them runs between two commands; the transcript comes back, and the last scene's objects
/// stay for the test to read.
/// </summary>
public abstract class Play
{
    protected Play()
    {
        PlayerPrefs.DeleteAll();
    }

    protected static string run(params object[] steps)
    {
        var output = new StringWriter();
        Console.SetIn(new Steps(new Queue<object>(steps)));
        Console.SetOut(output);
        Program.Main();
        return output.ToString();
    }

    /// <summary>The splash gives way to the menu after two seconds.</summary>
    protected const string menu = "wait 2.1";

    protected static Action check(Action a)
    {
        return a;
    }

    protected static T find<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    /// <summary>Random mode: SpikesManager fires no more patterns.</summary>
    protected static readonly Action calm = () => find<SpikesManager>("SPIKES").enabled = false;

    /// <summary>The spike under the player strikes at once.</summary>
    protected static readonly Action strike = () =>
    {
        Vector3 p = GameObject.Find("player").transform.position;
        Transform spikes = GameObject.Find("SPIKES").transform;
        for (int i = 0; i < spikes.childCount; i++)
            if (spikes.GetChild(i).position.x == p.x && spikes.GetChild(i).position.z == p.z)
            {
                SpikeAnimation s = spikes.GetChild(i).GetComponent<SpikeAnimation>();
                s.genratingTime = .1f;
                s.activateTime = 1;
                s.play = true;
            }
    };

    /// <summary>Switches the player's colliders, so that nothing can kill it while they are off.</summary>
    protected static Action colliders(bool on)
    {
        return () =>
        {
            foreach (BoxCollider c in GameObject.Find("player").GetComponents<BoxCollider>())
                c.enabled = on;
        };
    }

    /// <summary>The text of the newest message under MSG.</summary>
    protected static string lastMessage()
    {
        Transform m = GameObject.Find("MSG").transform;
        return m.GetChild(m.childCount - 1).GetChild(0).GetComponent<UnityEngine.UI.Text>().text;
    }

    class Steps : TextReader
    {
        readonly Queue<object> steps;
        public Steps(Queue<object> steps) { this.steps = steps; }

        public override string ReadLine()
        {
            while (steps.Count > 0)
            {
                object step = steps.Dequeue();
                if (step is Action a) a();
                else return (string)step;
            }
            return null;
        }
    }
}
