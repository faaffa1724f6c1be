/*
 * Checks that the settings' bindings reach the player and their labels, then rebinds a key. Escape
 * and then UpArrow are pressed on two frames before UpdateDate(1) stores UpArrow as binding 1, the
 * jump key, in the player, the saved data and the label.
 */
using StandIn;
using UnityEngine;
using Xunit;

public class KeyRebindingTests : SceneTest
{
    [Fact]
    public void BindingsAreCopiedToThePlayerShownAndRebound()
    {
        var move = Find<PlayerMovement>("Player");
        var rebind = Find<更改键位>("Settings");
        Assert.Equal(KeyCode.B, move.技能1);
        Assert.Equal("冲刺键H", rebind.键位名[0].text);
        Assert.Equal("技能3M", rebind.键位名[11].text);

        Engine.Frames(1, KeyCode.Escape);
        Engine.Frames(1, KeyCode.UpArrow);
        rebind.UpdateDate(1);
        Assert.Equal(KeyCode.UpArrow, move.跳跃键);
        Assert.Equal(KeyCode.UpArrow, rebind.message.跳跃键);
        Assert.Equal("跳跃键UpArrow", rebind.键位名[1].text);
    }
}
