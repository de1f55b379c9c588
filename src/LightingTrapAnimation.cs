using UnityEngine;

/// <summary>
/// Lightning trap: the fire trap's cycle, with the strike of child 1, tagged "lightStrike", as its
/// effect. While it plays it strikes the cell below.
/// </summary>
public class LightingTrapAnimation : FireTrapAnimation
{
}
