/*
 * Runs the whole example program and expects exit code 0, a score of 20 shown as text, and the
 * EndScreen scene active.
 */
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests : World
{
    [Fact]
    public void The_example_collects_both_diamonds_respawns_and_wins()
    {
        Assert.Equal(0, Program.Main());
        Assert.Equal(20, Manager.instance.score);
        Assert.Equal("20", Manager.instance.diamondCountText.text);
        Assert.Equal("EndScreen", SceneManager.GetActiveScene().name);
    }
}
