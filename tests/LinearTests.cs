using UnityEngine;
using Xunit;

public class LinearTests : Play
{
    [Fact]
    public void triggersChaseThePlayerAndArmTheTrapsAsTheBoardGrows()
    {
        PlayerPrefs.SetInt("difficulty", 1);
        run(menu, "click btn_linear", "wait 0.1", colliders(false), "wait 10.5", check(() =>
        {
            Assert.Equal(.5f, GameObject.Find("t_follow").transform.localScale.x);
            Assert.Equal(2, find<Trigger>("t_follow").ge);
            Assert.True(GameObject.Find("SPIKES").transform.GetChild(0).GetComponent<SpikeAnimation>().isPlaying);
        }), "wait 40", check(() =>
        {
            Assert.Equal(25, GameObject.Find("TILES").transform.childCount);
            Assert.Equal(4, find<PlayerMovementManager>("player").MaxMovement);
            Assert.NotNull(GameObject.Find("t_v_up"));
            Assert.Equal(2, GameObject.Find("t_follow").transform.localScale.x);
            Assert.Equal(2, find<SpikesLinearManager>("triggers").speed);
        }), "key UpArrow", "key UpArrow", "wait 3", colliders(true), "wait 8");
        Assert.Equal(2, GameObject.Find("t_follow").transform.position.z);
        Assert.True(find<PlayerMovementManager>("player").isDie);
        Assert.NotNull(GameObject.Find("gameover"));
        Assert.InRange(PlayerPrefs.GetInt("lhm"), 53, 62);
    }
}
