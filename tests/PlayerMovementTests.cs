/*
 * Moves the player through the keyboard, mouse and touch controls by holding keys over counted
 * frames and invoking buttons or pointer handlers directly. Position, velocity, layer and 压力点 show
 * each result, and PlayerPrefs plus a scene reload cover the abilities that are unlocked from
 * saved data.
 */
using StandIn;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class PlayerMovementTests : SceneTest
{
    static GameObject player => GameObject.Find("Player");

    [Fact]
    public void HeldKeysRunJumpLandAndDashOncePerCooldown()
    {
        var posture = Find<back>("延乔");
        Engine.Frames(60);
        // Sixty frames let the player settle on the ground at y 1, the height later asserted after
        // landing.
        Assert.Equal(1, player.transform.position.y, 2);

        Engine.Frames(60, KeyCode.D);
        Assert.True(player.transform.position.x > 1, "D moves the player right");
        Engine.Frames(10, KeyCode.W);
        Assert.True(player.transform.position.y > 1.5f, "W leaves the ground");
        Engine.Frames(120);
        Assert.Equal(1, player.transform.position.y, 2);

        Engine.Frames(1, KeyCode.H);
        // A dash moves the player to the pass layer for under 60 frames.
        Assert.Equal(GameScene.PassLayer, player.layer);
        Engine.Frames(60);
        Assert.Equal(GameScene.PlayerLayer, player.layer);
        Engine.Frames(1, KeyCode.H);
        Assert.Equal(-1, posture.压力点);
        Engine.Frames(60);
        Engine.Frames(1, KeyCode.H);
        // Three H presses, each 61 frames apart, lower 压力点 by 2 in all: -1 after the second press
        // and -2 after the third.
        Assert.Equal(-2, posture.压力点);
    }

    [Fact]
    public void Mouse3PullsThePlayerTowardTheMousePoint()
    {
        Engine.Frames(30);
        Input.mousePosition = new Vector3(0, 8, 0);
        Engine.Frames(1, KeyCode.Mouse3);
        // One held frame of Mouse3 shows the line, and ten more pull the player above y 5 toward
        // the mouse point at y 8.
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
        // A rebound jump key held for 30 frames keeps the upward velocity above 10.
        Assert.True(player.GetComponent<Rigidbody2D>().velocity.y > 10, "only gravity slows a held jump");
    }

    [Fact]
    public void TouchingACoinCountsItAndDestroysIt()
    {
        Engine.Frames(90, KeyCode.D);
        // Ninety frames of running right reach the scene's coin, which counts it, shows "1" and
        // destroys it.
        Assert.Equal(1, player.GetComponent<PlayerMovement>().coin);
        Assert.Equal("1", Find<Text>("Coins").text);
        Assert.Null(GameObject.Find("SceneCoin"));
    }

    [Fact]
    public void TouchAndKeyboardShareTheDashCooldownAndLockingStopsRunning()
    {
        var move = player.GetComponent<PlayerMovement>();
        Engine.Frames(100);
        Engine.Frames(1, KeyCode.H);
        // The touch dash one frame after the H dash adds no second cost, so 压力点 is only -1.
        Find<ButttonE>("Dash").OnPointerDown(new PointerEventData());
        Engine.Frames(60);
        Assert.Equal(-1, Find<back>("延乔").压力点);

        move.IsLocked = true;
        var x = player.transform.position.x;
        // Locked, the player doesn't move at all while A is held.
        Engine.Frames(10, KeyCode.A);
        Assert.Equal(x, player.transform.position.x);
    }

    [Fact]
    public void TheTouchJumpWorksOnlyInTheAirAndWallJumpNeedsBoss1()
    {
        Engine.Frames(30);
        var jump = Find<Button>("Jump");
        jump.onClick.Invoke();
        // On the ground the touch jump leaves the vertical velocity at 0. In the air, 30 frames
        // after W, it sets the velocity to exactly 15.
        Assert.Equal(0, player.GetComponent<Rigidbody2D>().velocity.y);
        Engine.Frames(10, KeyCode.W);
        Engine.Frames(20);
        jump.onClick.Invoke();
        Assert.Equal(15, player.GetComponent<Rigidbody2D>().velocity.y);

        Assert.False(player.GetComponent<PlayerMovement>().CanWallJump);
        // The "boss1" key saved before the reload is what enables wall jumping in the new scene.
        PlayerPrefs.SetString("boss1", "");
        SceneManager.LoadScene(0);
        Engine.Frames(1);
        Assert.True(player.GetComponent<PlayerMovement>().CanWallJump);
    }
}
