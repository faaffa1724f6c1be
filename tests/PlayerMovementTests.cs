using StandIn;
using UnityEngine;
using Xunit;

public class PlayerMovementTests : SceneTest
{
    static GameObject player => GameObject.Find("Player");

    [Fact]
    public void HeldKeysRunJumpLandAndDashOncePerCooldown()
    {
        var posture = Find<back>("延乔");
        Engine.Frames(60);
        Assert.Equal(1, player.transform.position.y, 2);

        Engine.Frames(60, KeyCode.D);
        Assert.True(player.transform.position.x > 1, "D moves the player right");
        Engine.Frames(10, KeyCode.W);
        Assert.True(player.transform.position.y > 1.5f, "W leaves the ground");
        Engine.Frames(120);
        Assert.Equal(1, player.transform.position.y, 2);

        Engine.Frames(1, KeyCode.H);
        Engine.Frames(60);
        Engine.Frames(1, KeyCode.H);
        Assert.Equal(-1, posture.压力点);
        Engine.Frames(60);
        Engine.Frames(1, KeyCode.H);
        Assert.Equal(-2, posture.压力点);
    }

    [Fact]
    public void Mouse3PullsThePlayerTowardTheMousePoint()
    {
        Engine.Frames(30);
        Input.mousePosition = new Vector3(0, 8, 0);
        Engine.Frames(1, KeyCode.Mouse3);
        Assert.True(player.GetComponent<LineRenderer>().enabled);
        Engine.Frames(10, KeyCode.Mouse3);
        Assert.True(player.transform.position.y > 5, "pulled up toward the point");
    }

    [Fact]
    public void AReboundJumpKeyThatIsHeldDoesNotCutTheJump()
    {
        Engine.Frames(30);
        player.GetComponent<PlayerMovement>().跳跃键 = KeyCode.UpArrow;
        Engine.Frames(30, KeyCode.UpArrow);
        Assert.True(player.GetComponent<Rigidbody2D>().velocity.y > 3);
    }
}
