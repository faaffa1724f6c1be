using StandIn;
using UnityEngine;
using Xunit;

public class FrameLoopTest : SceneTest
{
    [Fact]
    public void HeldKeysMoveThePlayerThatStandsJumpsAndLands()
    {
        var player = GameObject.Find("Player").transform;
        Engine.Frames(60);
        Assert.Equal(1, player.position.y, 2);

        Engine.Frames(60, KeyCode.D);
        Assert.True(player.position.x > 1, "D moves the player right");

        Engine.Frames(10, KeyCode.W);
        Assert.True(player.position.y > 1.5f, "W leaves the ground");

        Engine.Frames(120);
        Assert.Equal(1, player.position.y, 2);
    }
}
