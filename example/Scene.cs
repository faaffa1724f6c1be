// The game's scene (build index 0), built in code as Unity would load it, with the Inspector fields
// set as a scene would set them. Missing art is a blank placeholder.
using System.Collections.Generic;
using System.Reflection;
using Cinemachine;
using StandIn;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Yarn.Unity;
using Yarn.Unity.Example;

/// <summary>
/// Build makes the scene's whole hierarchy in code, with the Inspector-style fields assigned
/// directly; Register hands Build to SceneManager under build index 0.
/// </summary>
public static class GameScene
{
    /// <summary>
    /// Layer numbers, turned into masks below as 1 &lt;&lt; layer: Ground 6 gives 64, PlayerLayer 8
    /// gives 256 and PassLayer 9 gives 512.
    /// </summary>
    public const int Ground = 6, PlayerLayer = 8, PassLayer = 9;

    /// <summary>The prefabs by name: the objects that animation events and Instantiate take.</summary>
    public static readonly Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject>();

    public static void Register() => SceneManager.Register(0, Build);

    /// <summary>
    /// The parent is set before localPosition, so x and y are relative to the parent: GroundCheck
    /// at (0, -1) under Player at (0, 1) lands at world y 0.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0)
    {
        var g = new GameObject(name);
        g.transform.SetParent(parent);
        g.transform.localPosition = new Vector3(x, y, 0);
        return g;
    }

    /// <summary>
    /// Each call makes a new object that holds just this component besides its Transform.
    /// </summary>
    static T Add<T>(string name, Transform parent = null, float x = 0, float y = 0) where T : Component =>
        Make(name, parent, x, y).AddComponent<T>();

    /// <summary>
    /// The width and height reach only box and capsule colliders; any other Collider2D type keeps
    /// its own size.
    /// </summary>
    static T Box<T>(GameObject g, float w, float h, bool trigger = false) where T : Collider2D
    {
        var c = g.AddComponent<T>();
        c.isTrigger = trigger;
        if (c is BoxCollider2D b) b.size = new Vector2(w, h);
        if (c is CapsuleCollider2D k) k.size = new Vector2(w, h);
        return c;
    }

    /// <summary>
    /// ButttonE and a Button share one object, so both press/release and click commands can reach
    /// it.
    /// </summary>
    static ButttonE TouchButton(string name, Transform hud)
    {
        var b = Add<ButttonE>(name, hud);
        b.gameObject.AddComponent<Button>();
        return b;
    }

    /// <summary>
    /// Each call makes a new item asset, with a blank sprite named after the item.
    /// </summary>
    static item Item(string name, int type)
    {
        var i = ScriptableObject.CreateInstance<item>();
        i.物品名称 = name;
        i.物品类型 = type;
        i.物品图片 = new Sprite { name = name };
        return i;
    }

    static void Build()
    {
        // Clearing first keeps a second run of Build from mixing its prefabs with those of an
        // earlier one.
        Prefabs.Clear();
        // Prefabs made by Engine.Prefab stay outside the scene and act only through the copies
        // Instantiate makes; the coin carries the same "JB" tag as SceneCoin below.
        var coin = Engine.Prefab("Coin");
        coin.tag = "JB";
        coin.AddComponent<Rigidbody2D>();
        coin.AddComponent<CircleCollider2D>().radius = 0.25f;
        var effect = Engine.Prefab("DeathEffect");
        effect.AddComponent<SpriteRenderer>();
        var arrow = Engine.Prefab("Arrow");
        Box<BoxCollider2D>(arrow, 0.5f, 0.5f, true);
        arrow.AddComponent<怪物弓箭>();
        var caption = Engine.Prefab("Caption");
        caption.AddComponent<TextMesh>().text = "最大生命值提升";
        // Keyed by object name, which is how Named in the example and the animation events reach
        // them.
        foreach (var p in new[] { coin, effect, arrow, caption }) Prefabs[p.name] = p;

        // The ground is 60 wide and 1 high centred at y -0.5, so its top is at y 0 and it spans x
        // -30 to 30; the wall at (-12, 5), 10 high, rises from y 0 to 10.
        var ground = Make("Ground", null, 0, -0.5f);
        ground.layer = Ground;
        Box<BoxCollider2D>(ground, 60, 1);
        var wall = Make("Wall", null, -12, 5);
        wall.layer = Ground;
        Box<BoxCollider2D>(wall, 1, 10);

        var cameraObject = Make("Main Camera", null, 0, 0);
        cameraObject.tag = "MainCamera";
        cameraObject.AddComponent<Camera>();
        cameraObject.AddComponent<CinemachineImpulseSource>();
        // ShakeCamera starts disabled; the engine runs Start and Update only for enabled
        // behaviours, so it stays idle until something enables it.
        cameraObject.AddComponent<ShakeCamera>().enabled = false;

        // The HUD.
        var hud = Make("Canvas").transform;
        var healthBar = Add<Slider>("HealthBar", hud);
        var display = healthBar.gameObject.AddComponent<HealthDisplay>();
        // HealthText and the bar are separate HUD objects; the display gets its health source
        // later, once the player's HealthController exists.
        display.t = Add<Text>("HealthText", hud);
        var burst = Add<血>("Burst", hud);
        burst.gameObject.AddComponent<Animator>();
        // Both images are children of the Burst object, and the health bar's 血条爆出 points at Burst
        // through prefb.
        burst.本体 = Add<Image>("BurstBody", burst.transform);
        burst.遮罩 = Add<Image>("BurstMask", burst.transform);
        healthBar.gameObject.AddComponent<血条爆出>().prefb = burst.transform;
        var coinText = Add<Text>("Coins", hud);
        coinText.text = "0";
        Add<Text>("Timer", hud).gameObject.AddComponent<计时器>();
        // Two chained tasks: defeat names next as its 下一个任务, TaskList holds them in that order,
        // and CurrentTask starts at defeat.
        var defeat = ScriptableObject.CreateInstance<task>();
        var next = ScriptableObject.CreateInstance<task>();
        defeat.任务名称 = "击败敌人";
        defeat.任务简述 = "击败敌人";
        defeat.lis = "击败敌人";
        defeat.下一个任务 = next;
        defeat.结果.AddListener(() => Debug.Log("任务完成: 击败敌人"));
        next.任务名称 = "乘电梯";
        next.任务简述 = "乘电梯离开";
        var taskText = Add<Text>("Task", hud);
        // The task text is preset from defeat's 任务简述, and the status line prints it.
        taskText.text = "任务描述: " + defeat.任务简述;
        var tasks = taskText.gameObject.AddComponent<TaskManager>();
        tasks.CurrentTask = defeat;
        tasks.TaskList = new[] { defeat, next };
        var skills = Make("Skills", hud);
        var bag = Make("Bag", hud);
        bag.SetActive(false);
        var red = Add<Animator>("Red", hud);
        Add<Animator>("Black", hud);
        var ring = Add<Image>("Ring", hud);
        // The ring starts half full; back.JiaHuan adds to this fillAmount.
        ring.fillAmount = 0.5f;
        var stick = Add<Joystick>("Joystick", hud);
        var left = TouchButton("Left", hud);
        var right = TouchButton("Right", hud);
        var jump = TouchButton("Jump", hud);
        var dash = TouchButton("Dash", hud);

        var settings = Make("Settings", hud);
        var rebind = settings.AddComponent<更改键位>();
        rebind.message = ScriptableObject.CreateInstance<键位信息>();
        rebind.confirmPanel = Make("Confirm", settings.transform);
        rebind.keyText = Add<Text>("KeyText", settings.transform);
        // Exactly 12 key labels, each its own Text under Settings.
        rebind.键位名 = new Text[12];
        for (var i = 0; i < 12; i++) rebind.键位名[i] = Add<Text>("Key" + i, settings.transform);

        // The player and its team member.
        var player = Make("Player", null, 0, 1);
        player.tag = "Player";
        player.layer = PlayerLayer;
        var body = player.AddComponent<Rigidbody2D>();
        Box<CapsuleCollider2D>(player, 1, 2);
        Box<BoxCollider2D>(player, 1, 2);
        player.AddComponent<LineRenderer>();
        player.AddComponent<DistanceJoint2D>();
        var audio = player.AddComponent<AudioSource>();
        audio.clip = new AudioClip { name = "coin" };
        var animator = player.AddComponent<Animator>();
        var sprite = player.AddComponent<SpriteRenderer>();
        player.AddComponent<attack>();
        player.AddComponent<保存>();
        var check = Make("GroundCheck", player.transform, 0, -1);
        Add<TextMesh>("TEXT", player.transform).gameObject.SetActive(false);
        // The only team member is a child of the player, and 队伍 lists just this one object.
        var member = Add<角色>("延乔", player.transform);
        member.weapon = Item("短刀", 1);
        member.sprite = Add<SpriteRenderer>("WeaponSprite", member.transform);
        member.xue = 80;
        member.gameObject.AddComponent<Animator>();
        // The member's back drives the HUD ring, and PlayerMovement gets the same back through
        // bac.
        var posture = member.gameObject.AddComponent<back>();
        posture.huan = ring;
        var team = player.AddComponent<切换角色>();
        team.队伍 = new[] { member.gameObject };

        var move = player.AddComponent<PlayerMovement>();
        move.技能界面 = skills;
        move.设置界面 = settings;
        move.背包界面 = bag;
        move.weapon = Make("Weapon", player.transform, 0.5f, 0);
        move.anim = animator;
        move.AS = audio;
        move.gruondCheck = check.transform;
        // Masks from the layer numbers: groud is 64, dof is 512 and c is 256.
        move.groud = 1 << Ground;
        move.dof = 1 << PassLayer;
        move.c = 1 << PlayerLayer;
        move.rightOffset = new Vector2(0.6f, 0);
        move.leftOffset = new Vector2(-0.6f, 0);
        move.CoinUI = coinText;
        move.leftB = left;
        move.rightB = right;
        move.jumB = jump;
        move.FB = dash;
        move.手机摇杆 = stick;
        move.bac = posture;
        move.二段跳 = true;

        // Made after move exists, so the listener can name its ExitGame.
        Add<Button>("QuitButton", hud).onClick.AddListener(move.ExitGame);

        var health = player.AddComponent<HealthController>();
        health.Health = 80;
        health.HealthSlider = healthBar;
        health.anim = animator;
        health.sp = sprite;
        health.red = red.gameObject;
        health.Coin = coin.transform;
        health.死亡特效 = effect.transform;
        // The bar's 血条爆出.boom is added as an OnHit listener, and the health display reads this
        // same HealthController.
        health.OnHit.AddListener(healthBar.GetComponent<血条爆出>().boom);
        display.h = health;

        // An enemy.
        var enemy = Make("Enemy", null, 8, 1);
        enemy.tag = "E";
        enemy.AddComponent<Rigidbody2D>();
        Box<BoxCollider2D>(enemy, 1, 2);
        var enemyAnimator = enemy.AddComponent<Animator>();
        var enemySprite = enemy.AddComponent<SpriteRenderer>();
        var limb = Make("Arm", enemy.transform, 0.5f, 0);
        var ai = enemy.AddComponent<通用AI>();
        ai.伤害 = 10;
        ai.name = Make("EnemyName", enemy.transform, 0, 1.5f).transform;
        ai.groud = 1 << Ground;
        ai.rightOffset = new Vector2(0.6f, 0);
        ai.leftOffset = new Vector2(-0.6f, 0);
        var enemyHealth = enemy.AddComponent<HealthController>();
        enemyHealth.Health = 30;
        // The enemy's own bar is a child 1.2 units above its centre.
        enemyHealth.HealthSlider = Add<Slider>("EnemyBar", enemy.transform, 0, 1.2f);
        enemyHealth.anim = enemyAnimator;
        enemyHealth.sp = enemySprite;
        enemyHealth.Coin = coin.transform;
        enemyHealth.死亡特效 = effect.transform;
        enemyHealth.金币数量 = 3;
        enemyHealth.Duan = true;
        enemyHealth.肢体 = new[] { limb };

        // The level's objects.
        var sceneCoin = Make("SceneCoin", null, 3, 0.25f);
        sceneCoin.tag = "JB";
        sceneCoin.AddComponent<Rigidbody2D>();
        sceneCoin.AddComponent<CircleCollider2D>().radius = 0.25f;

        // The shop slot keeps its Button, price text, image and 背包单位 on one HUD object and offers
        // a second item, "长刀" of type 2.
        var shop = Make("Shop", hud);
        var slot = shop.AddComponent<商品>();
        shop.AddComponent<背包单位>();
        slot.购买 = shop.AddComponent<Button>();
        slot.PriceText = Add<Text>("Price", shop.transform);
        slot.image = shop.AddComponent<Image>();
        slot.Item = Item("长刀", 2);

        var elevator = Make("Elevator").AddComponent<电梯>();
        // Car starts at (20, 0) and Target is a separate object 8 units above it.
        elevator.dt = Make("Car", null, 20, 0).transform;
        Make("Target", null, 20, 8);

        var pickup = Make("Pickup", null, -6, 1);
        // The pickup is a 1 by 1 trigger at (-6, 1), holding the death effect and caption prefabs.
        Box<BoxCollider2D>(pickup, 1, 1, true);
        var gain = pickup.AddComponent<收集品>();
        gain.Jia = "HP";
        gain.Address = "Pickup1";
        gain.特效 = effect.transform;
        gain.zimu = caption;

        var screen = Make("Screen", null, -3, 1);
        Box<BoxCollider2D>(screen, 1, 2, true);
        screen.AddComponent<SpriteRenderer>();
        // The screen is a 1 by 2 trigger, with its 遮挡隐藏 colour white at alpha 0.3.
        screen.AddComponent<遮挡隐藏>().col = new Color(1, 1, 1, 0.3f);

        Make("Hint").AddComponent<DeactivateOnStart>();
        Make("PlatformNote").AddComponent<电脑隐藏>();
        // Grass has a main and a frame1 texture at size 128, but only a main texture at size 32.
        var blockTextures = new BlockPartials { main = new Texture2D { name = "grass main 128" }, frame1 = new Texture2D { name = "grass frame1 128" } };
        Make("Textures").AddComponent<TextureDictionary>().partials = new[]
        {
            new PartialsGroup { blockName = "grass", size128 = blockTextures, size32 = new BlockPartials { main = new Texture2D { name = "grass main 32" } } }
        };
        Make("SkillCard", hud).AddComponent<Image>().gameObject.AddComponent<jueawKa>().动画 = "居合";
        Make("Portrait", hud).AddComponent<jueseImage>();
        var items = ScriptableObject.CreateInstance<物品ID列表>();
        // The list holds the member's weapon and then the shop item.
        items.list.Add(member.weapon);
        items.list.Add(slot.Item);

        var runner = Add<DialogueRunner>("Dialogue");
        runner.AddNode("Start", "intro");
        var tracker = runner.gameObject.AddComponent<NodeVisitedTracker>();
        // The tracker's dialogueRunner field is not public, so it is set by reflection; if
        // GetField found no such field it would return null and SetValue would throw.
        typeof(NodeVisitedTracker).GetField("dialogueRunner", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(tracker, runner);

        var director = Add<PlayableDirector>("Director");
        var line = ScriptableObject.CreateInstance<NewPlayableAsset>();
        // An ExposedReference resolves through the director by this name, which must match the key
        // given to SetReferenceValue below.
        line.dialog.exposedName = "dialog";
        line.dialogStr = "前面就是电梯了。";
        line.IsStoped = true;
        line.pd = director;
        director.playableAsset = line;
        // Binds the exposed name "dialog" to a HUD Text, so the dialogue clip can find the Text it
        // writes to.
        director.SetReferenceValue("dialog", Add<Text>("DialogText", hud));

        var weiTuo = ScriptableObject.CreateInstance<WeiTuo>();
        weiTuo.go = player;
        // The WeiTuo asset acts on the player with the string "P", and the button's click runs its
        // Play.
        weiTuo.s = "P";
        Add<Button>("WallJumpButton", hud).onClick.AddListener(weiTuo.Play);
    }
}
