/*
 * Exercises the health component on the player and on the enemy. It covers damage and its copies
 * in the slider and the party member, death by coin drops or a scene reload, parry and block
 * timing through Time.timeScale, the element coroutines, and the health displays. Coroutines are
 * started straight on the component, and whole frames are stepped before each assert, so each
 * frame count is how long an effect is allowed to take.
 */
using System.IO;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class HealthControllerTests : SceneTest
{
    static HealthController PlayerHealth => Find<HealthController>("Player");
    static HealthController Enemy => Find<HealthController>("Enemy");

    [Fact]
    public void PlayerHurtLowersHealthAndSliderWithPostureExtraOutsideTheRing()
    {
        Engine.Frames(1);
        PlayerHealth.GetHurt(10);
        Assert.Equal(70, PlayerHealth.Health);
        Assert.Equal(70, PlayerHealth.HealthSlider.value);
        // A fresh player has 80 health, and 10 damage makes it 70 in the component, the slider and
        // the member 延乔 alike.
        Assert.Equal(70, Find<角色>("延乔").xue);

        // With the ring only 10% full the same 10 damage costs 12 (70 to 58). IsPassThrough then
        // makes a hit cost nothing.
        Find<Image>("Ring").fillAmount = 0.1f;
        PlayerHealth.GetHurt(10);
        Assert.Equal(58, PlayerHealth.Health);

        PlayerHealth.IsPassThrough = true;
        PlayerHealth.GetHurt(10);
        Assert.Equal(58, PlayerHealth.Health);
    }

    [Fact]
    public void EnemyDeathDropsCoinsAndTheEffectThenFades()
    {
        Engine.Frames(1);
        Enemy.GetHurt(40);
        Enemy.GetHurt(10);
        Engine.Frames(5);
        var enemy = GameObject.Find("Enemy");
        // The JB count is one coin already in the scene plus three dropped by the dying enemy. The
        // 40 and 10 hits together are enough to kill it.
        Assert.Equal(1 + 3, GameObject.FindGameObjectsWithTag("JB").Length);
        Assert.NotNull(GameObject.Find("DeathEffect(Clone)"));
        Assert.NotNull(enemy.GetComponent<自动消失>());
        Assert.Equal("Untagged", enemy.tag);
        // Death also untags the enemy and adds the fade component, which removes the object within
        // 20 more frames.
        Assert.Equal(0.75f, Find<Image>("Ring").fillAmount, 3);
        Engine.Frames(20);
        Assert.Null(GameObject.Find("Enemy"));
    }

    [Fact]
    public void PlayerDeathSavesRefillsEnemiesAndReloadsTheScene()
    {
        // Deleting the prefs file first means its existence afterwards proves that the player's
        // death saved.
        File.Delete(Engine.PrefsFile);
        Engine.Frames(1);
        Enemy.GetHurt(10);
        PlayerHealth.GetHurt(100);
        Assert.True(File.Exists(Engine.PrefsFile));
        // The enemy hurt by 10 reads 30 after the player dies. The screen's "Black" animator is
        // triggered, and 32 frames later a new Player object stands at full 80.
        Assert.Equal(30, Enemy.Health);
        Assert.True(Find<Animator>("Black").GetBool("a"));

        var before = GameObject.Find("Player");
        Engine.Frames(32);
        Assert.NotSame(before, GameObject.Find("Player"));
        Assert.Equal(80, PlayerHealth.Health);
    }

    [Fact]
    public void ParryBlockAndHitStopLastInRealTime()
    {
        Engine.Frames(1);
        var h = PlayerHealth;
        // 拼刀 is started before the hit, so the hit costs nothing and slows time to 0.1. Normal
        // speed comes back within 13 frames, while isWuDi outlasts it by up to 2 more.
        h.StartCoroutine(h.拼刀());
        h.GetHurt(10);
        Assert.Equal(0.1f, Time.timeScale);
        Assert.Equal(80, h.Health);
        Engine.Frames(13);
        Assert.True(h.isWuDi);
        Assert.Equal(1, Time.timeScale);
        Engine.Frames(2);
        Assert.False(h.isWuDi);

        h.StartCoroutine(h.格挡());
        h.StartCoroutine(h.SlowMotion());
        // SlowMotion holds 0.3 for under 40 frames, and the invulnerability from 格挡 ends within 3
        // frames after that.
        Assert.Equal(0.3f, Time.timeScale);
        Engine.Frames(40);
        Assert.Equal(1, Time.timeScale);
        Assert.True(h.isWuDi);
        Engine.Frames(3);
        Assert.False(h.isWuDi);

        h.StartCoroutine(h.zantingDuan());
        Assert.Equal(0.7f, Time.timeScale);
        Engine.Frames(10);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void ElementsAndThePublicCallsChangeWhatTheirCodeSays()
    {
        var e = Enemy;
        var anim = e.GetComponent<Animator>();
        // Level 0 of 白 pushes the enemy left at 10. Level 1 of 黄 sets the player's bule to 3 and
        // the ring to 0.575. Level 1 of 绿 heals the player by 4.
        e.StartCoroutine(e.白(0));
        Assert.Equal(-10, e.GetComponent<Rigidbody2D>().velocity.x);
        e.StartCoroutine(e.黄(1));
        Assert.Equal(3, Find<切换角色>("Player").bule);
        Assert.Equal(0.575f, Find<Image>("Ring").fillAmount, 3);
        PlayerHealth.Health = 70;
        e.StartCoroutine(e.绿(1));
        Assert.Equal(74, PlayerHealth.Health);
        e.设置速度(0.5f);
        Assert.Equal(0.5f, anim.speed);
        e.StartCoroutine(e.能量涌动());
        // 能量涌动 raises the animator speed to 1.3 and restores 1 within 185 frames.
        Assert.Equal(1.3f, anim.speed);
        Engine.Frames(185);
        Assert.Equal(1, anim.speed);

        e.StartCoroutine(e.蓝(2));
        e.StartCoroutine(e.红(1));
        // 蓝 level 2 and 红 level 1 together give speed 0.7 and a blue sprite. Health then falls by
        // 2.5 between frame 32 and frame 62, and the speed is back to 1 within 130 more frames.
        Assert.Equal(0.7f, anim.speed, 3);
        Assert.Equal(Color.blue, e.sp.color);
        Engine.Frames(32);
        Assert.Equal(27.5f, e.Health);
        Engine.Frames(30);
        Assert.Equal(25, e.Health);
        Engine.Frames(130);
        Assert.Equal(1, anim.speed);

        e.存档变量("boss1");
        Assert.True(PlayerPrefs.HasKey("boss1"));
        e.DestroySelf();
        Engine.Frames(121);
        Assert.Null(GameObject.Find("Enemy"));
    }

    [Fact]
    public void PurpleHitsAtLevelNineAlwaysAndAtLevelZeroByTheRoll()
    {
        var e = Enemy;
        e.StartCoroutine(e.紫(9, 5));
        Assert.Equal(20, e.Health);
        // At level 9 the hit always lands. At level 0, with Random seeded to 1, the roll misses,
        // so health stays at 20.
        Random.InitState(1);
        e.StartCoroutine(e.紫(0, 5));
        Assert.Equal(20, e.Health);
    }

    [Fact]
    public void TheHealthDisplayAddsTheSavedHPAndFollowsHealth()
    {
        // The saved HP of 10 is read at scene load. The bar's maximum becomes 80 plus 10, and the
        // text shows that maximum, not the current 50.
        PlayerPrefs.SetInt("HP", 10);
        SceneManager.LoadScene(0);
        Engine.Frames(1);
        var bar = Find<Slider>("HealthBar");
        Assert.Equal(90, bar.maxValue);
        PlayerHealth.Health = 50;
        Engine.Frames(1);
        Assert.Equal(50, bar.value);
        Assert.Equal("90", Find<Text>("HealthText").text);
    }

    [Fact]
    public void TheBurstShowsThePreviousAndTheLostHealth()
    {
        Engine.Frames(1);
        // With 80 as full health, 本体 is the health before the hit over 80 (80/80, then 60/80). 遮罩
        // is all health lost over 80 (20/80, then 40/80).
        var burst = Find<血>("Burst");
        PlayerHealth.GetHurt(20);
        Assert.Equal(1, burst.本体.fillAmount);
        Assert.Equal(0.25f, burst.遮罩.fillAmount);
        PlayerHealth.GetHurt(20);
        Assert.Equal(0.75f, burst.本体.fillAmount);
        Assert.Equal(0.5f, burst.遮罩.fillAmount);
    }
}
