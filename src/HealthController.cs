/*
 * Tracks Health on a Slider and handles damage, invulnerability, knockback, hit flashes and death
 * for the player-tagged object and for objects tagged "E". GetHurt subtracts damage and starts
 * 死亡判定 on the hit that empties Health. That coroutine drops coins and disables the component for
 * "E" objects. For the player it saves, refills every enabled "E" object and reloads scene 0.
 * Awake caches the player and its 切换角色 component, which GetHurt and the coloured coroutines read
 * later. Short coroutines alter Time.timeScale or animator speed.
 */
using System;
using System.Collections;
using Cinemachine;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static Unity.Mathematics.math;
 

public class HealthController : MonoBehaviour
{
    /// <summary>
    /// When true, GetHurt returns before any damage, flash or event; PlayerMovement.穿过 sets it for
    /// one second.
    /// </summary>
    public bool IsPassThrough;
    public AudioClip yin;
    public Rigidbody2D rig;
    private Transform player;
    private 切换角色 QJ;
    private Tweener twe; //变色殆尽
    public Transform 死亡特效;
    public TextMesh 文字;
    public UnityAction myAction;
    public UnityEvent myEvent;

    public Slider HealthSlider;
    public float Health;
    public Transform diaoPre;
    public float 拼刀时长;
    /// <summary>
    /// While true, GetHurt only starts a hit-stop. 拼刀 sets it for 0.23 s and 格挡 for 0.7 s, and
    /// PlayerMovement's 冲刺 and 无敌 also set it.
    /// </summary>
    public bool isWuDi;
    [Header("掉落物与出现掉落物的概率(n分之一)")]
    public item diao;
    public Animator anim;
    public int DropChance;
    public SpriteRenderer sp;

    public void DestroySelf()
    {
        Destroy(gameObject, 2f);
    }

    private void Update()
    {
        拼刀时长 += Time.deltaTime;
    }

    public void bacXue()
    {       
        Health = HealthSlider.maxValue;
        HealthSlider.value = Health;        
    }

    private void PlayerDie()
    {
        GameObject.Find("Black").GetComponent<Animator>().SetTrigger("a");

        // Only objects tagged "E" whose HealthController is enabled get refilled; 死亡判定 untags and
        // disables dead ones.
        GameObject[] g = GameObject.FindGameObjectsWithTag("E");
        
        StartCoroutine(复活());
        for (int i = 0; i < g.Length; i++)
        {
            HealthController e = g[i].GetComponent<HealthController>();
            if (e.enabled)
            {
                e.bacXue();
            }
        }
    }

    public void 存档变量(string s)
    {
        // Stores an empty string under key s, so HasKey checks such as the one in
        // PlayerMovement.Start see that the key exists.
        PlayerPrefs.SetString(s, "");
    }

    private IEnumerator 复活()
    {
        yield return new WaitForSecondsRealtime(0.5f);
        SceneManager.LoadScene(0);
        yield break;
    }

    public IEnumerator 拼刀()
    {
        拼刀时长 = 0;
        isWuDi = true;
        yield return new WaitForSecondsRealtime(0.23f);
        isWuDi = false;
    }

    public IEnumerator 格挡()
    {
        拼刀时长 = 0;
        isWuDi = true;
        yield return new WaitForSecondsRealtime(0.7f);
        isWuDi = false;
    }

    public IEnumerator zanting()
    {
        // Hit-stop: the game runs at 10% speed for 0.2 s of real time, where a scaled wait at that
        // speed would last 2 s. Like the two coroutines below, it ends by setting timeScale to 1,
        // not to the earlier value.
        Time.timeScale = 0.1f;
        yield return new WaitForSecondsRealtime(0.2f);
        Time.timeScale = 1f;
        yield break;
    }

    public IEnumerator SlowMotion()
    {
        Time.timeScale = 0.3f;
        yield return new WaitForSecondsRealtime(0.25f);
        Time.timeScale = 1f;
        yield break;
    }

	public float 防御力 = 1;
	public float 延时死亡 =0.2f;

	public IEnumerator zantingDuan()
	{
		Time.timeScale = 0.7f;
		yield return new WaitForSecondsRealtime(.15f);
		Time.timeScale = 1f;
		yield break;
	}

	[Header("断肢")] public bool Duan;
    public GameObject[] 肢体;
    public void 播放(AudioClip ac)
    {
        AS.PlayOneShot(ac, 1f);
    }

    [Header("拼刀音频")] public AudioClip ParrySound;
    private void 拼刀判定()
    {
        StartCoroutine(拼刀());
    }

    [Header("架势条")] public Slider PostureSlider;
    public GameObject red;
    /// <summary>
    /// Steps run in order: the invulnerability and pass-through checks, subtraction, knockback, a
    /// one-time death check, player-only upkeep, then the flash, the number popup and OnHit. For
    /// example, Health 10 and f 4 leave 6 and push with Bac(-400).
    /// </summary>
    public void GetHurt(float f)
    {
        // An invulnerable hit triggers hit-stop only; it deals no damage.
        if (isWuDi)
        {
            StartCoroutine(zanting());
            return;
        }

        if (IsPassThrough == true)
        {
            return;
        }

        var 原血量 = Health;
        Health -= f;
        HealthSlider.value = Health;
        Bac(-400);

        // Death starts only on the hit that takes Health to zero or below, not on later hits.
        if (Health <= 0 && 原血量 > 0)
        {
            StartCoroutine(死亡判定());
        }

        if (gameObject.tag == "Player")
        {
            QJ.队伍[QJ.ii].GetComponent<角色>().xue = Health;

            twe = sp.DOColor(Color.red, 0.1f);
            twe.OnComplete(ChangeColour);

            red.GetComponent<Animator>().SetTrigger("a"); //我方红击
            var back = QJ.队伍[QJ.ii].GetComponent<back>();

            rig.velocity = Vector2.zero;//我方被打时停止移动
            //开始架势判断
            if (back.huan.fillAmount < 0.2 || back.huan.fillAmount > 0.7)
            {
                // A fill amount outside 0.2 to 0.7 adds 20% more damage: f 5 with fillAmount 0.8
                // takes 1 more, 6 in all.
                Health -= f * 0.2f;
                HealthSlider.value = Health;
            }
            //结束架势判断
        }

        anim.SetTrigger("h");
        twe = sp.DOColor(Color.red, 0.1f);
        twe.OnComplete(ChangeColour);
        // 文字 is the player's "TEXT" child, which Awake fetches for every HealthController; its x
        // scale copies the player's, and round shows f 2.6 as 3.
        文字.transform.localScale = new Vector3(player.localScale.x, 0.5f, 1f);
        文字.gameObject.SetActive(true);
        文字.text = round(f).ToString();

        OnHit.Invoke();
    }

    public UnityEvent OnDead;
    private Color cr;
    public UnityEvent OnHit;


    private void ChangeColour()
    {
        twe = sp.DOColor(cr, 2);
    }

    private IEnumerator 死亡判定()
    {
        OnDead.Invoke();
        if (gameObject.tag == "E")
        {
            Time.timeScale = 1f;
            Bac(-700);
            QJ.队伍[QJ.ii].GetComponent<back>().JiaHuan(0.25f);
            int i = 0;
            // Spawns 金币数量 Coin copies, one per frame because yield return 0 waits a frame; zero or
            // less spawns none.
            while (i < 金币数量)
            {
                Instantiate(Coin, transform.position, transform.rotation);
                yield return 0;
                i++;
            }

            Instantiate(死亡特效, transform.position, transform.rotation);
            gameObject.AddComponent<自动消失>();
            GetComponent<自动消失>().overtime = 延时死亡;
            if (Duan)
            {
                for (i = 0; i < 肢体.Length; i++)
                {
                    肢体[i].AddComponent<Rigidbody2D>();
                    肢体[i].GetComponent<Rigidbody2D>().AddForce(new Vector2(UnityEngine.Random.Range(-100, 100), 50));
                    yield return 0;
                }
            }
            // Clearing the tag keeps PlayerDie's "E" search from refilling this object, and
            // disabling the component stops Update.
            gameObject.tag = "Untagged";
            anim.enabled = false;
            enabled = false;
        }
        else if (gameObject.tag == "Player")
        {
            GetComponent<保存>().SaveByPlayerPrefs();
            PlayerDie();
        }
    }

    /// <summary>
    /// Every step sits in one try with an empty catch, so the first exception silently skips all
    /// later steps; without a "Player"-tagged object, player, QJ, AS, 文字 and cr stay unset.
    /// </summary>
    private void Awake()
    {
        try
        {
            HealthSlider.maxValue = Health;
            HealthSlider.value = Health;
            player = GameObject.FindGameObjectWithTag("Player").transform;
            QJ = player.GetComponent<切换角色>();
            if (anim == null)
            {
                anim = GetComponent<Animator>();
            }

            rig = GetComponent<Rigidbody2D>();
            AS = GetComponent<AudioSource>();
            文字 = player.Find("TEXT").GetComponent<TextMesh>();
            myEvent.Invoke();
            cr = sp.color;
        }
        catch
        {
        }
    }

    private void OnEnable()
    {
        // A component enabled with Health at zero or below runs the death sequence at once;
        // OnEnable follows Awake on the first enable.
        if (Health <= 0)
        {
            StartCoroutine(死亡判定());
        }
    }

    /// <summary>
    /// Pushes along the facing given by the x scale: x -400 at scale 1 gives force (-400, 0), and
    /// at scale -1 gives (400, 0), so negative values push backward.
    /// </summary>
    public void Bac(int x)
    {
        if (transform.localScale.x > 0)
        {
            GetComponent<Rigidbody2D>().AddForce(new Vector2(x, 0));
        }
        else
        {
            GetComponent<Rigidbody2D>().AddForce(new Vector2(-x, 0));
        }
    }

    public void SetAnimatorSpeed(Animator animator, float speed)
    {
        if (null == animator)
        {
            return;
        }
        animator.speed = speed;
    }

    public void 设置速度(float f)
    {
        SetAnimatorSpeed(anim, f);
    }
	private IEnumerator 迟缓()
    {
        SetAnimatorSpeed(anim, 0.5f);
        yield return new WaitForSecondsRealtime(0.8f);
        SetAnimatorSpeed(anim, 1f);
        Debug.Log("hanshu");
    }
    //多次触发
    public IEnumerator 红(int i)
    {
        yield return new WaitForSecondsRealtime(0.5f);
        GetHurt(1.5f + i);
        yield return new WaitForSecondsRealtime(0.5f);
        GetHurt(1.5f + i);

        Debug.Log("hanshu");
    }

    

	//外部改架势条数值
    public IEnumerator 黄(int i)
    {
        // Adds 1 + 2i to QJ.bule and 0.05 + 0.025i through JiaHuan on the player's "延乔" child; i 2
        // gives 5 and 0.1.
        QJ.bule+=(1+i*2);
        player.Find("延乔").GetComponent<back>().JiaHuan(0.05f + i * 0.025f);
        yield break;
    }

    public IEnumerator 绿(int i)
    {
        // Heals the player's HealthController, not this one, by 3 + i whenever it is below its
        // slider maximum, with no clamp afterwards.
        HealthController de = player.GetComponent<HealthController>();
        if (de.Health < de.HealthSlider.maxValue)
        {
            de.Health += 3 + i;
        }
        yield break;
    }

    public IEnumerator 蓝(int i)
    {
        // Animator speed becomes 0.9 - 0.1i, so i 2 gives 0.7, for 3 s of real time with a blue
        // tint; then ChangeColour fades the tint back.
        SetAnimatorSpeed(anim, 1 - (0.1f + i * 0.1f));
        sp.color = Color.blue;
        yield return new WaitForSecondsRealtime(3f);
        SetAnimatorSpeed(anim, 1f);
        ChangeColour();
        Debug.Log("hanshu");
    }

    public IEnumerator 紫(int i, float f)
    {
        // Integer Range(1, 11 - i) returns 1 with a chance of 1 in (10 - i): i 0 gives 1 in 10 and
        // i 8 gives 1 in 2. A hit deals double f.
        int 概 = UnityEngine.Random.Range(1, 11 - i);
        if (概 == 1)
        {
            GetHurt(f * 2f);
        }

        Debug.Log("hanshu");
        yield break;
    }

    public IEnumerator 白(int i)
    {
        Bac(-500 * (i + 1));
        Debug.Log("hanshu");
        yield break;
    }

    private IEnumerator 击退()
    {
        Bac(-580);
        Debug.Log("hanshu");
        yield break;
    }

    public IEnumerator 能量涌动()
    {
        // Re-applies speed 1.3 every 0.5 s of scaled time, six times, so about 3 s of game time
        // pass before the speed returns to 1.
        for (int i = 0; i < 6; i++)
        {
            anim.speed = 1.3f;
            yield return new WaitForSeconds(0.5f);
        }

        anim.speed = 1;
    }

    public AudioSource AS;
    public Transform Coin;
    public int 金币数量;
    public GameObject[] 地图列表;
}
