using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Main: registers the scenes, loads the splash and hands standard input and output to the
/// stand-in's typed-command player.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.register();
        SceneManager.LoadScene("Splash");
        CommandPlayer.Run(System.Console.In, System.Console.Out);
    }
}
