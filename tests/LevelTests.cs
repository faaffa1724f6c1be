/*
 * Covers the level's props and systems: the elevator tween, the shop, the play timer, the screen
 * fade, pickups, quests, dialogue, the texture lookup and the data assets' defaults. Each test
 * reaches its object by name in the freshly loaded scene, steps frames, and reads the outcome from
 * components or PlayerPrefs.
 */
using System;
using System.IO;
using StandIn;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;
using Yarn.Unity;
using Yarn.Unity.Example;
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
        // The total reaches frame 1170, ten frames before 1000 plus 180, where the car is read at
        // its highest. Twenty frames later it is below half of that height, since From() restarts
        // at the start, and it is back at that height 130 frames after.
        Engine.Frames(1000 + 180 - 60 - 10);
        var reached = car.position.y;
        Engine.Frames(20);
        Assert.True(car.position.y < reached / 2, "From() starts the tween at the start position");
        Engine.Frames(130);
        Assert.Equal(reached, car.position.y, 2);
    }

    [Fact]
    public void TheShopSellsOnlyForEnoughCoinsAndSwapsOnlyWeapons()
    {
        Engine.Frames(1);
        var move = Find<PlayerMovement>("Player");
        var member = Find<角色>("延乔");
        var slot = Find<商品>("Shop");
        var buy = Find<Button>("Shop");
        // A click without coins changes nothing. With 250 coins a click costs 100, shows 150,
        // equips 长刀, puts the old 短刀 in the slot and sets the animator Type to 2.
        buy.onClick.Invoke();
        Assert.Equal("短刀", member.weapon.物品名称);

        move.coin = 250;
        buy.onClick.Invoke();
        Assert.Equal(150, move.coin);
        Assert.Equal("150", move.CoinUI.text);
        Assert.Equal("长刀", member.weapon.物品名称);
        Assert.Equal("短刀", slot.Item.物品名称);
        Assert.Equal(2, member.GetComponent<Animator>().GetFloat("Type"));

        // An item of type 5 still costs 100 and makes the slot a skill, but it doesn't replace the
        // weapon.
        slot.Item.物品类型 = 5;
        buy.onClick.Invoke();
        Assert.Equal(50, move.coin);
        Assert.Equal(商品.类型.技能, slot.MyClass);
        Assert.Equal("长刀", member.weapon.物品名称);
    }

    [Fact]
    public void AMinuteOfPlayAddsOneToTheSavedTime()
    {
        // One frame past 60 * 60 both saves Time as 1 and shows "1min".
        Engine.Frames(60 * 60 + 1);
        Assert.Equal(1, PlayerPrefs.GetInt("Time"));
        Assert.Equal("1min", Find<Text>("Timer").text);
    }

    [Fact]
    public void TheScreenFadesOnlyForThePlayer()
    {
        var sprite = Find<SpriteRenderer>("Screen");
        // The enemy at x -3 leaves the screen opaque. Only the player there dims it to alpha 0.3.
        GameObject.Find("Enemy").transform.position = new Vector3(-3, 1, 0);
        Engine.Frames(40);
        Assert.Equal(1, sprite.color.a);
        GameObject.Find("Player").transform.position = new Vector3(-3, 1, 0);
        Engine.Frames(40);
        Assert.Equal(0.3f, sprite.color.a, 3);
    }

    [Fact]
    public void APickupRaisesTheSavedStatOnceFreezesThePlayerAndRaisesMaxHealth()
    {
        var player = GameObject.Find("Player");
        Engine.Frames(1);
        player.transform.position = new Vector3(-6, 1, 0);
        Engine.Frames(2);
        player.transform.position = new Vector3(0, 1, 0);
        Engine.Frames(2);
        // The player touches the pickup, leaves and comes back. HP is saved as 5 once, not 10, and
        // the pickup's key is written.
        player.transform.position = new Vector3(-6, 1, 0);
        Engine.Frames(2);
        Assert.Equal(5, PlayerPrefs.GetInt("HP"));
        Assert.True(PlayerPrefs.HasKey("Pickup1"));
        Assert.False(player.GetComponent<PlayerMovement>().enabled);

        // Within 120 frames movement is re-enabled, max health grows by the 5 (80 to 85), a
        // caption appears and the pickup is gone.
        Engine.Frames(120);
        Assert.True(player.GetComponent<PlayerMovement>().enabled);
        Assert.Equal(85, player.GetComponent<HealthController>().Health);
        Assert.NotNull(GameObject.Find("Caption(Clone)"));
        Assert.Null(GameObject.Find("Pickup"));
    }

    [Fact]
    public void AnAttackPickupRaisesTheMembersDamage()
    {
        // Jia set to "Att" before the first frame makes the pickup raise 角色伤害 to 5 instead of HP.
        Find<收集品>("Pickup").Jia = "Att";
        Engine.Frames(1);
        GameObject.Find("Player").transform.position = new Vector3(-6, 1, 0);
        Engine.Frames(125);
        Assert.Equal(5, Find<角色>("延乔").角色伤害);
    }

    [Fact]
    public void TheQuestCompletesOnceTheWatchedEnemyIsGone()
    {
        var tasks = Find<TaskManager>("Task");
        var done = 0;
        // The listener counts completions. It stays at 0 while the watched enemy lives, and it
        // fires once after 40 damage removes the enemy, when the text moves on to the next task.
        tasks.CurrentTask.结果.AddListener(() => done++);
        Engine.Frames(1);
        tasks.StartTask(GameObject.Find("Enemy"));
        Engine.Frames(150);
        Assert.Equal(0, done);

        Find<HealthController>("Enemy").GetHurt(40);
        Engine.Frames(200);
        Assert.Equal(1, done);
        Assert.Equal("任务描述: 乘电梯离开", Find<Text>("Task").text);
    }

    [Fact]
    public void TheDialogueClipShowsItsLineAndPausesTheDirector()
    {
        var director = Find<PlayableDirector>("Director");
        // The dialogue clip writes its line and pauses the director within the Play call itself,
        // before any frame runs.
        director.Play(director.playableAsset);
        Assert.Equal("前面就是电梯了。", Find<Text>("DialogText").text);
        Assert.Equal(PlayState.Paused, director.state);
    }

    [Fact]
    public void TheDelegatedCallRunsTheNamedMethod()
    {
        Find<Button>("WallJumpButton").onClick.Invoke();
        Assert.True(Find<PlayerMovement>("Player").CanWallJump);
    }

    [Fact]
    public void ANodeCountsAsVisitedOnceItCompletes()
    {
        var runner = Find<DialogueRunner>("Dialogue");
        // "visited" is called by name through the runner, as the dialogue would call it. It gives
        // false until NodeComplete has run for that node.
        Assert.Equal(false, runner.CallFunction("visited", "Start"));
        Find<NodeVisitedTracker>("Dialogue").NodeComplete("Start");
        Assert.Equal(true, runner.CallFunction("visited", "Start"));
    }

    [Fact]
    public void TheHintIsHiddenAfterTheFirstFrameAndThePlatformNoteLogs()
    {
        var log = new StringWriter();
        var console = Console.Out;
        // Console output is captured for exactly one frame and restored before the asserts, so a
        // failing assert doesn't leave it redirected.
        Console.SetOut(log);
        Engine.Frames(1);
        Console.SetOut(console);
        Assert.Null(GameObject.Find("Hint"));
        Assert.Contains("这是安卓平台", log.ToString());
    }

    [Fact]
    public void TexturesAreFoundByKeyPartAndSizeWithTheDocumentedFallbacks()
    {
        var textures = Find<TextureDictionary>("Textures");
        // The size defaults to 128 unless x32 is given. Frame number 1 names frame1, 4 names
        // frame0, and a size value of 7 still yields the 128 main texture. An unknown key, or a
        // null one, gives null.
        Assert.Equal("grass main 128", textures.GetPartial("grass", TextureName.main).name);
        Assert.Equal("grass main 32", textures.GetPartial("grass", TextureName.main, TextureSize.x32).name);
        Assert.Equal("grass frame1 128", textures.GetPartial("grass", textures.GetTextureFrameName(1)).name);
        Assert.Equal(TextureName.frame0, textures.GetTextureFrameName(4));
        Assert.Null(textures.GetPartial("stone", TextureName.main));
        Assert.Null(textures.GetPartials(null).main);
        Assert.Equal("grass main 128", textures.partials[0].Get((TextureSize) 7).main.name);
    }

    [Fact]
    public void DataAssetsAreCreatedWithTheirDefaults()
    {
        Assert.Equal(1, ScriptableObject.CreateInstance<item>().size);
        Assert.Empty(ScriptableObject.CreateInstance<物品ID列表>().list);
        Assert.Empty(ScriptableObject.CreateInstance<Talkment>().内容);
        // Calling 完成任务 on a fresh task only has to not throw. After one frame jueawKa holds the
        // Image on its own object.
        ScriptableObject.CreateInstance<task>().完成任务();
        Assert.Equal(KeyCode.M, ScriptableObject.CreateInstance<键位信息>().技能3);
        Assert.IsAssignableFrom<AbstractBlock>(new Block());
        var card = new GameObject("Card");
        var image = card.AddComponent<Image>();
        var skill = card.AddComponent<jueawKa>();
        card.AddComponent<jueseImage>();
        Engine.Frames(1);
        Assert.Same(image, skill.i);
    }
}
