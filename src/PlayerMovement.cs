/*
 * Reads keyboard, touch-button and joystick input to move the player sideways, jump with a buffer
 * and coyote time, wall-jump, dash, grapple with the mouse and open UI panels. Update handles
 * input and moves the transform directly, while FixedUpdate runs jump before refreshing the ground
 * check, so jump sees the previous step's isGround. Timed coroutines share flags: IsLocked blocks
 * movement and wall jumps, and jumoPressed buffers a press for 0.3 s. 冲刺 and 穿过 swap the active
 * collider and physics layer while setting flags on the sibling HealthController.
 */
using System.Collections;
using Cinemachine;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static UnityEngine.Input;

public class PlayerMovement : MonoBehaviour
{
    public KeyCode 冲刺键 = KeyCode.H;
    public KeyCode 跳跃键 = KeyCode.W;
    public KeyCode 左移动 = KeyCode.A;
    public KeyCode 右移动 = KeyCode.D;
    public KeyCode 居合键 = KeyCode.L;
    public KeyCode 格挡 = KeyCode.K;
    public KeyCode 互动键位 = KeyCode.Space;
    public KeyCode 攻击键 = KeyCode.J;
    public KeyCode 切换武器键 = KeyCode.Q;
    public KeyCode 技能1 = KeyCode.Alpha1;
    public KeyCode 技能2 = KeyCode.Alpha2;
    public KeyCode 技能3 = KeyCode.Alpha3;
    /// <summary>
    /// While true, directional input makes Update return at once, which also skips that frame's
    /// jump polling; jump also refuses wall jumps.
    /// </summary>
    public bool IsLocked;

    public GameObject 技能界面;
    public GameObject 设置界面;
    public GameObject 背包界面;
    private Ray2D ray;

    public float speed = 3f;
    public float jumpforce = 30f;

    /// <summary>
    /// FixedUpdate adds gravity times (fallMultiplier - 1) while falling, so with gravityScale 1 a
    /// fall accelerates at 2.5 times gravity.
    /// </summary>
    [Header("跳跃系数")] public float fallMultiplier = 2.5f;

    public float lowJumpMultiplier = 2f;

    /// <summary>
    /// Movement input sets it to -1 or 1; it starts at 0, so a dash before any movement gets 12.5 ×
    /// 0 = 0 horizontal speed.
    /// </summary>
    public int face;

    public GameObject weapon;
    private Vector2 mp;
    public Rigidbody2D rigidbody;
    public float time;
    public Animator anim;
    private bool b;
    public AudioSource AS;

    public float collisionRadius = 0.5f;

    [Header("新的跳跃代码使用Nova_lab 的代码")]
    private Collider2D coll;

    private float tim;
    public Transform gruondCheck;
    public LayerMask groud;
    public LayerMask dof;
    public LayerMask c;
    private bool isGround, isJump, isDash;
    public bool jumoPressed;
    /// <summary>
    /// Set to 2 while grounded and lowered by each jump; the touch button's air jump needs it above
    /// zero.
    /// </summary>
    private int jumpCount;
    /// <summary>
    /// Seconds airborne, zeroed while grounded. jump allows a normal jump while it is under 0.2,
    /// then sets it past 0.2 so the jump cannot repeat until landing.
    /// </summary>
    public float t;
    /// <summary>
    /// Movement multiplier: turning around costs 0.25, held input raises it by 4 per second while
    /// it is below 1, and releasing resets it to 0 only when it ended above 1.
    /// </summary>
    public float spd;
    /// <summary>
    /// Seconds since the last dash; a new dash needs more than 1.6.
    /// </summary>
    public float 冲刺间隔;
    private bool IsGou;
    public LineRenderer lineRenender;
    public DistanceJoint2D distance;
    /// <summary>
    /// False until P runs, which Start does when PlayerPrefs has the key "boss1".
    /// </summary>
    public bool CanWallJump;
    private BoxCollider2D bx2d;
    private CapsuleCollider2D cp2d;
    public bool 二段跳;

    [Header("金币代码")] public Text CoinUI;

    public int coin;

    [Header("边缘碰撞检测")] public Vector2 rightOffset;
    [Header("边缘碰撞检测")] public Vector2 leftOffset;

    /// <summary>
    /// Either circle touching a groud layer counts, so the result does not say which side the wall
    /// is on.
    /// </summary>
    private bool touchWall() =>
        Physics2D.OverlapCircle((Vector2) transform.position + rightOffset, collisionRadius, groud) ||
        Physics2D.OverlapCircle((Vector2) transform.position + leftOffset, collisionRadius, groud);

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere((Vector2) transform.position + rightOffset, collisionRadius);
        Gizmos.DrawWireSphere((Vector2) transform.position + leftOffset, collisionRadius);
    }


    /// <summary>
    /// Objects tagged "JB" met through a non-trigger collision raise coin, refresh CoinUI, play
    /// AS.clip and are destroyed.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "JB")
        {
            coin++;
            CoinUI.text = coin.ToString();
            AS.PlayOneShot(AS.clip);
            Destroy(collision.gameObject);
        }
    }

    [Header("手机端")] public ButttonE leftB;
    [Header("手机端")] public ButttonE rightB;
    [Header("手机端")] public ButttonE jumB;
    private Button j;
    [Header("手机端")] public ButttonE FB;
    public Joystick 手机摇杆;
    public back bac;

    private void Start()
    {
        bx2d = GetComponent<BoxCollider2D>();
        cp2d = GetComponent<CapsuleCollider2D>();
        bx2d.enabled = false;
        lineRenender = GetComponent<LineRenderer>();
        distance = GetComponent<DistanceJoint2D>();
        distance.enabled = false;
        lineRenender.enabled = false;
        rigidbody = GetComponent<Rigidbody2D>();
        j = jumB.GetComponent<Button>();
        coll = GetComponent<Collider2D>();
        if (PlayerPrefs.HasKey("boss1"))
        {
            P();
        }

        // The touch button only performs air jumps; ground jumps come from jumB.isDown, polled in
        // Update.
        j.onClick.AddListener(() =>
        {
            if (二段跳) //跳跃次数为0 时无法在次跳跃
            {
                if (!isGround)
                {
                    if (jumpCount > 0)
                    {
                        isJump = true;
                        anim.SetTrigger("j");
                        rigidbody.velocity = new Vector2(rigidbody.velocity.x, 15);
                        jumpCount--;
                        jumoPressed = false;
                        跳跃中断协程 = StartCoroutine(跳跃中断());
                    }
                }
            }
        });

        GetComponent<attack>().切换武器键 = 切换武器键;
        GetComponent<attack>().攻击键 = 攻击键;
        设置界面.SetActive(false);
        技能界面.SetActive(false);
        // 30 becomes 45 here; only the wall-jump force reads jumpforce.
        jumpforce *= 1.5f;
    }

    /// <summary>
    /// While Mouse3 is held, the first frame anchors the joint and line at the cursor's world
    /// point. Later frames switch the joint off and pull the transform toward that point until it
    /// is within 2 units.
    /// </summary>
    private void Gou()
    {
        if (GetKey(KeyCode.Mouse3))
        {
            if (IsGou == false)
            {
                mp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                distance.enabled = true;
                lineRenender.enabled = true;
                lineRenender.SetPosition(0, transform.position);
                lineRenender.SetPosition(1, mp);
                distance.connectedAnchor = mp;
                IsGou = true;
            }
            else
            {
                var t = 0f;
                // t is local and starts at 0 on each call, so each frame covers 10 × deltaTime of
                // the remaining distance, about 1/6 at 60 fps.
                t += Time.deltaTime * 10;
                distance.enabled = false;
                transform.position = Vector3.Lerp(transform.position, mp, t);
                if (Vector3.Distance(transform.position, mp) < 2)
                {
                    distance.enabled = false;
                    lineRenender.enabled = false;
                    IsGou = false;
                    rigidbody.velocity = Vector2.zero;
                    t = 0;
                }
            }
        }
    }

    private void Update()
    {
        冲刺间隔 += Time.deltaTime;
        tim += Time.deltaTime;

        if (GetKey(冲刺键) && 冲刺间隔 > 1.6)
        {
            anim.SetTrigger("j2");
            冲刺间隔 = 0;
            StartCoroutine(冲刺());
        }

        if (FB.isDown && 冲刺间隔 > 1.6)
        {
            anim.SetTrigger("j2");
            冲刺间隔 = 0;
            StartCoroutine(冲刺());
        }

        #region 弹出面板

        if (GetKeyDown(KeyCode.Escape))
        {
            设置界面.SetActive(true);
        }

        if (GetKeyDown(KeyCode.Z))
        {
            技能界面.SetActive(true);
        }

        if (GetKeyDown(KeyCode.X))
        {
            背包界面.SetActive(true);
        }

        #endregion

        time += Time.deltaTime;
        var ha = 手机摇杆.Horizontal;

        lineRenender.SetPosition(0, transform.position);
        Gou();

        if (isGround)
        {
            t = 0;
        }
        else
        {
            t += Time.deltaTime;
        }

        if (GetKey(左移动) || ha < -0.2)
        {
            if (IsLocked) return;
            if (face != -1)
            {
                spd -= 0.25f;
            }

            face = -1;
            if (spd < 1)
            {
                spd += 4 * Time.deltaTime;
            }

            tim = 0;
            // Moves the transform, not the velocity: speed 3 with spd 1 covers 3 units per second.
            transform.Translate(-speed * spd * Time.deltaTime, 0, 0);
            anim.SetBool("w", true);
            weapon.transform.localScale = new Vector3(-1, 2.5f, 1);
        }
        else if (GetKey(右移动) || ha > 0.2)
        {
            if (IsLocked) return;
            if (face != 1)
            {
                spd -= 0.25f;
            }

            tim = 0;
            face = 1;
            if (spd < 1)
            {
                spd += 4 * Time.deltaTime;
            }

            transform.Translate(speed * spd * Time.deltaTime, 0, 0);
            anim.SetBool("w", true);
            weapon.transform.localScale = new Vector3(1, 2.5f, 1);
        }
        else
        {
            if (spd > 1)
            {
                spd = 0;
            }

            anim.SetBool("w", false);
        }


        // A new tiao starts on each held frame, so jumoPressed stays set on nearly every frame
        // while the input is held and clears about 0.3 s after release, buffering the press.
        if (GetKey(跳跃键) || jumB.isDown)
        {
            StartCoroutine(tiao());
        }
    }

    public void ExitGame()
    {
        Application.Quit();
    }

    private IEnumerator tiao()
    {
        jumoPressed = true;
        yield return new WaitForSecondsRealtime(0.3f);
        jumoPressed = false;
    }

    private IEnumerator 无敌()
    {
        GetComponent<HealthController>().isWuDi = true;
        yield return new WaitForSecondsRealtime(0.7f);
        GetComponent<HealthController>().isWuDi = false;
    }

    private Coroutine 跳跃中断协程;

    /// <summary>
    /// The dash lasts 0.5 s of real time. It turns gravity off, sets velocity to 12.5 × face with
    /// 0.2 upward and re-applies it after 0.1 s, makes the player invulnerable, and switches to the
    /// box collider and the dof layer; movement locks for 0.25 s. Afterwards all of these are
    /// restored and velocity is zeroed.
    /// </summary>
    public IEnumerator 冲刺()
    {
        isDash = true;
        GetComponent<HealthController>().isWuDi = true;
        this.rigidbody.gravityScale = 0f;
        // Stops the running jump cut, if any, so it does not change the dash's velocity.
        if (跳跃中断协程 != null) StopCoroutine(跳跃中断协程);
        this.rigidbody.velocity = new Vector2(12.5f * face, 0.2f);
        bx2d.enabled = true;
        cp2d.enabled = false;
        // The masks each hold one layer; the object's layer is that layer's index.
        gameObject.layer = (int) Mathf.Log(dof.value, 2);
        bac.压力点加(-1);
        StartCoroutine(CooldownLock());
        yield return new WaitForSecondsRealtime(0.1f);
        this.rigidbody.velocity = new Vector2(12.5f * face, 0.2f);


        yield return new WaitForSecondsRealtime(0.4f);

        GetComponent<HealthController>().isWuDi = false;
        isDash = false;
        this.rigidbody.gravityScale = 1f;
        bx2d.enabled = false;
        cp2d.enabled = true;
        gameObject.layer = (int) Mathf.Log(c.value, 2);
        this.rigidbody.velocity = Vector2.zero;
    }

    /// <summary>
    /// Makes the same collider and layer swap as the dash for 1 s of real time, with IsPassThrough
    /// making GetHurt ignore hits instead of isWuDi.
    /// </summary>
    public IEnumerator 穿过()
    {
        bx2d.enabled = true;
        cp2d.enabled = false;
        gameObject.layer = (int) Mathf.Log(dof.value, 2);
        GetComponent<HealthController>().IsPassThrough = true;
        yield return new WaitForSecondsRealtime(1f);
        bx2d.enabled = false;
        cp2d.enabled = true;
        gameObject.layer = (int) Mathf.Log(c.value, 2);
        GetComponent<HealthController>().IsPassThrough = false;
    }

    public IEnumerator CooldownLock()
    {
        IsLocked = true;
        yield return new WaitForSecondsRealtime(0.25f);
        IsLocked = false;
    }

    private IEnumerator 跳跃中断()
    {
        // Checks three times, 0.15 s apart; each check with both jump inputs released cuts
        // vertical speed by 2, so an instant release removes 6.
        for (var i = 0; i < 3; i++)
        {
            yield return new WaitForSecondsRealtime(0.15f);
            if (!GetKey(跳跃键) && !jumB.isDown)
            {
                jumoPressed = false;
                rigidbody.velocity = new Vector2(rigidbody.velocity.x, rigidbody.velocity.y - 2);
            }
        }
    }

    public void P()
    {
        CanWallJump = true;
    }

    private void jump()
    {
        // When grounded, it refills two jumps; otherwise a wall jump needs a wall, a buffered
        // press, CanWallJump, no lock and non-zero spd.
        if (isGround == true)
        {
            jumpCount = 2;
            isJump = false;
        }
        else if (touchWall() && jumoPressed == true && CanWallJump == true)
        {
            if (IsLocked)
            {
                return;
            }

            if (spd == 0)
            {
                return;
            }

            rigidbody.velocity = Vector2.zero;
            face = -face;
            weapon.transform.localScale = new Vector3(face, 2.5f, 1);
            // With jumpforce 45 and a 0.02 s step, the upward force is 45 × 3 × 0.02 × 50 = 135,
            // with 50 sideways along the reversed face.
            rigidbody.AddForce(new Vector3(face * 50f, jumpforce * 3 * Time.deltaTime * 50));
            StartCoroutine(CooldownLock());
            jumoPressed = false;
            // t above 0.2 keeps the normal jump below from firing in the same step.
            t = 0.26f;
        }

        // A normal jump within 0.2 s of leaving the ground with a buffered press sets vertical
        // speed to 15; 跳跃中断 then watches for an early release.
        if (t < 0.2f && jumoPressed == true)
        {
            isJump = true;
            anim.SetTrigger("j");
            rigidbody.velocity = new Vector2(rigidbody.velocity.x, 15);
            jumpCount--;
            jumoPressed = false;
            跳跃中断协程 = StartCoroutine(跳跃中断());
            t = 0.22f;
        }
    }

    private void FixedUpdate()
    {
        jump();

        isGround = Physics2D.OverlapCircle(gruondCheck.position, 0.1f, groud); //绘一个半径为0.1f的圆形并获取groud=》layer Ground：角色将接触该层
        if (rigidbody.velocity.y < 0 && isDash == false)
        {
            rigidbody.velocity += Vector2.up * Physics2D.gravity.y * (fallMultiplier - 1) * Time.deltaTime;
        }
        else if (rigidbody.velocity.y > 0 && !GetKey(跳跃键) && !jumB.isDown) //增加按键长按，以适应重力
        {
            // Rising with neither jump input held adds extra gravity for a shorter jump.
            rigidbody.velocity += Vector2.up * Physics2D.gravity.y * (lowJumpMultiplier - 1) * Time.deltaTime;
        }
    }
}
