/*
 * Drives the scene's enemy by stepping frames and sending it messages by method name. It then
 * checks the results on the player's health, the enemy's animator, the arrows it spawns and the
 * camera. Each test starts from a freshly loaded scene, so all health figures start from the
 * scene's own player.
 */
using Cinemachine;
using StandIn;
using UnityEngine;
using Xunit;

public class EnemyTests : SceneTest
{
    [Fact]
    public void TheEnemyFacesThePlayerFeedsTheAnimatorStrikesAndShoots()
    {
        var enemy = GameObject.Find("Enemy");
        var player = GameObject.Find("Player");
        var health = player.GetComponent<HealthController>();
        // Forty frames let the enemy turn and write its animator floats. "long" is compared to one
        // decimal place, so a value near 8 within that rounding passes.
        Engine.Frames(40);
        Assert.True(enemy.transform.localScale.x < 0, "faces the player on its left");
        Assert.Equal(8, enemy.GetComponent<Animator>().GetFloat("long"), 1);
        Assert.Equal(30, enemy.GetComponent<Animator>().GetFloat("xue"));

        // The first strike leaves health at 80, while the same message with the player moved to x
        // 6.5 takes 10, so whether "att" lands depends on where the player stands.
        enemy.SendMessage("att");
        Assert.Equal(80, health.Health);
        player.transform.position = new Vector3(6.5f, 1, 0);
        enemy.SendMessage("att");
        Assert.Equal(70, health.Health);

        player.transform.position = new Vector3(0, 1, 0);
        // The arrow prefab's transform goes in as the message argument. Seventy frames later the
        // arrow has hit for 10 and no clone is left.
        enemy.SendMessage("面向玩家子弹", GameScene.Prefabs["Arrow"].transform);
        Engine.Frames(70);
        Assert.Equal(60, health.Health);
        Assert.Null(GameObject.Find("Arrow(Clone)"));
    }

    [Fact]
    public void VolleysSpreadTheirBulletsDirections()
    {
        var enemy = GameObject.Find("Enemy");
        Engine.Frames(40);
        var arrow = GameScene.Prefabs["Arrow"].transform;
        enemy.SendMessage("砸地弹幕", arrow);
        enemy.SendMessage("StartDAMU", arrow);
        // The five clones come from both volleys, and the asserts fix the order the lookup returns
        // them in. Rounded to three places, 0.866 and 0.5 are the cosine and sine of 30°: two
        // arrows point straight left, one straight right, and two point left, tilted 30° below and
        // above the horizontal.
        var bullets = GameObject.FindGameObjectsWithTag("Untagged");
        var dirs = System.Array.ConvertAll(System.Array.FindAll(bullets, b => b.name == "Arrow(Clone)"),
            b => b.GetComponent<怪物弓箭>().Dir);
        Assert.Equal(5, dirs.Length);
        Assert.Equal(new[] { -1f, 1f, -1f, -0.866f, -0.866f }, System.Array.ConvertAll(dirs, d => (float) System.Math.Round(d.x, 3)));
        Assert.Equal(new[] { 0f, 0f, 0f, -0.5f, 0.5f }, System.Array.ConvertAll(dirs, d => (float) System.Math.Round(d.y, 3)));
    }

    [Fact]
    public void ShakeEnablesTheCameraShakeThatImpulsesAndHoldsTheRotation()
    {
        var camera = GameObject.Find("Main Camera");
        GameObject.Find("Enemy").SendMessage("Shake");
        // One impulse shows that Shake reached the camera's impulse source. Then one frame with b
        // set is enough to undo a 10° roll about z.
        Assert.Equal(1, camera.GetComponent<CinemachineImpulseSource>().Impulses);
        camera.GetComponent<ShakeCamera>().b = true;
        camera.transform.rotation = Quaternion.AngleAxis(10, Vector3.forward);
        Engine.Frames(1);
        Assert.Equal(Quaternion.identity, camera.transform.rotation);
    }
}
