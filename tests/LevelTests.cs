using StandIn;
using UnityEngine;
using Xunit;

public class LevelTests : SceneTest
{
    [Fact]
    public void TheElevatorCarMovesTowardTheTargetThenTweensBack()
    {
        var car = GameObject.Find("Car").transform;
        Find<电梯>("Elevator").CallElevator(GameObject.Find("Target").transform);
        Engine.Frames(60);
        Assert.True(car.position.y > 0.5f, "the car moves toward the target");
        Engine.Frames(1000 + 180 - 60 - 10);
        var reached = car.position.y;
        Engine.Frames(20);
        Assert.True(car.position.y < reached / 2, "From() starts the tween at the start position");
        Engine.Frames(130);
        Assert.Equal(reached, car.position.y, 2);
    }
}
