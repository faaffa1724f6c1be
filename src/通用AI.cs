/*
 * Enemy AI for a 2D boss-style character. Update feeds the Animator the player distance, the
 * current health and a random value 1–5. Every 转头间隔 seconds it flips the sprite and name plate to
 * face the player. The facing sign face is the shared state: the projectile methods read it to
 * orient and aim 怪物弓箭 bullets, and the melee raycast uses the scale sign. Other methods jump,
 * teleport beside the player, change animation speed and push a phase counter.
 */
using System.Collections;
using System.Collections.Generic;
 using DG.Tweening;
using UnityEngine;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine.UIElements;

public class 通用AI : MonoBehaviour
{
    public int 伤害;
    public Transform name;
    float time;
    float sx;
    public float 转头间隔=0.5f,刀气长度=2f;
    [Header("玩家")]
    public  Transform Player;
    public  float 距离;
    public Transform m_transform;
    public Animator anim;
    public float face;
    public HealthController myHP;
    [Header("射线发射点")]
    public  Transform Trans;
    private int high;
    [Header("碰撞是否减血")]
    public bool peng;
    /// <summary>
    /// Inverted in Start to ~1, i.e. every layer except layer 0, for the melee raycast.
    /// </summary>
    private int layerMask=1;
    public Vector2 rightOffset, leftOffset;
    public float collisionRadius = 0.5f;
    public LayerMask groud;
    public void Jump(float force)
    {
        // Applies the force once with the default force mode, so the push happens only on the
        // calling frame.
        GetComponent<Rigidbody2D>().AddForce(new Vector2(0, force));
    }
    private bool touchWall()
    {
       // A collider converts to true and null to false, so either probe circle touching a groud
       // collider counts as a wall.
       return Physics2D.OverlapCircle((Vector2)transform.position + rightOffset, collisionRadius, groud)
              || Physics2D.OverlapCircle((Vector2)transform.position + leftOffset, collisionRadius, groud);
    }
    void Start()
    {
        layerMask=~layerMask;
        Player=GameObject.FindGameObjectWithTag("Player").transform;
        m_transform=transform;
        sx=m_transform.localScale.x;
        anim=GetComponent<Animator>();
        myHP=GetComponent<HealthController>();
    }

    void Shake()
    {
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<ShakeCamera>().enabled=true;
    }

    public void SetAnimatorSpeed(Animator animator,float speed)
    {
        // A null Animator is ignored rather than raising an error.
        if (null == animator)
        {
            return;
        }

        animator.speed=speed;
    }

    private IEnumerator FirShotgun(Transform 子弹)
    {
        // One volley: the middle bullet goes along face. The direction is then turned +30° about z
        // for the second bullet and −60° for the third, landing at −30°. It finally turns +30°
        // back to the centre.
        Vector3 bulletDir=new Vector3(face,0,0);//初始发射方向
        Quaternion rot1=Quaternion.AngleAxis(-30, Vector3.forward);//向上周转30°
        Quaternion rot2=Quaternion.AngleAxis(30, Vector3.forward);//向下周转30°
        for (int i=0; i<10; i++)
        {
            for (int add=0; add<3; add++)//循环3次
            {
                switch (add)
                {
                    case 0: CreatBullet(bulletDir,子弹,transform.position);//发射正中间的弹幕
                        break;
                    case 1:
                        bulletDir=rot2*bulletDir;
                        CreatBullet(bulletDir,子弹,transform.position);//发射第上边的弹幕
                        break;
                    case 2:
                        bulletDir=rot1*rot1*bulletDir;
                        CreatBullet(bulletDir,子弹,transform.position);//发射下边的弹幕
                        bulletDir=rot2*bulletDir;//每次发射后修改方向
                        break;
                }
            }
            yield break;
        }
        yield break;
    }

    private IEnumerator 螺旋弹幕(Transform 子弹)
    {
        Quaternion rot;
        Vector3 bulletDir=new Vector3(face,0,0);
        Quaternion rot1=Quaternion.AngleAxis(-30, Vector3.forward);
        for (int i=0; i<5; i++)
        {
            // Bullets come out 0.2 s apart. After each one the direction is turned by twice −72×i
            // degrees, so the turn grows with i.
            rot=Quaternion.AngleAxis(-72*i, Vector3.forward);
            CreatBullet(bulletDir,子弹,transform.position);
            bulletDir=rot*rot*bulletDir;
            yield return new WaitForSeconds(0.2f);
        }
    }

    private IEnumerator Luo(Transform 子弹)
    {
        // Straight down with length 180. Each bullet spawns 10 units above this enemy at a random
        // whole x offset from −10 to 9.
        Vector3 bulletDir=new Vector3(0,-180,0);
        for (int i=0; i<10; i++)
        {
            for (int j=0; j<3; j++)
            {
                CreatBullet(bulletDir,子弹,this.transform.position+new Vector3(Random.Range(-10,10),10,0));
            }
            yield break;
        }
    }

    private void 阶段()
    {
        // Animator float "i" acts as a phase counter; each call adds one.
        anim.SetFloat("i",anim.GetFloat("i")+1);
    }

    void OnDrawGizmos()
    {
        Gizmos.color=Color.red;
        Gizmos.DrawWireSphere((Vector2)transform.position+rightOffset, collisionRadius);
        Gizmos.DrawWireSphere((Vector2)transform.position+leftOffset, collisionRadius);
    }

    public void StartDAMU(Transform 子弹)
    {
        StartCoroutine(FirShotgun(子弹));
    }

    /// <summary>
    /// 产生一颗子弹
    /// </summary>
    /// <param name="dir">子弹方向</param>
    /// <param name="子弹">子弹预制体</param>
    /// <param name="pos">子弹初始位置</param>
    public void CreatBullet(Vector3 dir,Transform 子弹,Vector3 pos)//instantiate后面的东西控制生成位置
    {
        Transform 岩 = Instantiate(子弹,pos,m_transform.rotation);
        // Multiplying by face mirrors the bullet sprite when facing left.
        岩.localScale = new Vector3(岩.localScale.x*face,岩.localScale.y,0);
        怪物弓箭 b = 岩.GetComponent<怪物弓箭>();
        b.伤害=伤害;
        b.Dir=dir;
    }
    
    public void 面向玩家()
    {
        if (Player.position.x>transform.position.x)
        {
            m_transform.localScale=new Vector3(sx,m_transform.localScale.y,0);
            name.localScale=new Vector3(0.9f,name.localScale.y,0);
            face=1f;
        }
        else
        {
            m_transform.localScale=new Vector3(-sx,m_transform.localScale.y,0);
            name.localScale=new Vector3(-0.9f,name.localScale.y,0);
            face=-1f;
        }
        // Resets the turn timer so Update waits a full interval before turning again.
        time=0;
    }
    /// <summary>
    /// 转头
    /// </summary>
    void Update()
    {
        动画状态();
        time+=Time.deltaTime;
        // 距离 is refreshed each frame before the timed turn and also drives the "long" Animator
        // value.
        距离=Vector3.Distance(Player.position,m_transform.position);
        if (time>转头间隔)
        {
            time=0;
            // Same facing rule as 面向玩家. The name plate is kept at ±0.9 so its text reads the right
            // way round.
            if (Player.position.x>transform.position.x)
            {
                m_transform.localScale=new Vector3(sx,m_transform.localScale.y,0);
                name.localScale=new Vector3(0.9f,name.localScale.y,0);
                face=1f;
            }
            else
            {
                m_transform.localScale=new Vector3(-sx,m_transform.localScale.y,0);
                name.localScale=new Vector3(-0.9f,name.localScale.y,0);
                face=-1f;
            }
        }
    }

    private void 高度矫正()
    {
        
        if (Player.position.y>transform.position.y)
        {
            // A force of +50 when the player is higher, otherwise −50, which pushes downward.
            Jump(50);
        }
        else
        {
            Jump(-50);
        }
    }

    private int 随机正负()
    {
        // Integer range is −1 to 1. With 0, 移到玩家 places the enemy directly above or below the
        // player at offset high.
        int i=Random.Range(-1,2);
        Debug.Log(i);
        return i;
    }

    private void SetHigh(int i)
    {
        high=i;
    }

    /// <summary>
    /// 随机上移
    /// </summary>
    /// <param name="f">f决定左右</param>
    private void 移到玩家(float f)
    {
        Vector2 a=new Vector2(f,high);
        // For example, f=3 and high=2 puts the enemy 3 units left or right of the player and 2
        // above.
        m_transform.position=Player.position+new Vector3(a.x*随机正负(),a.y,0);//在玩家左右位置移动
    }
    private void 动画状态()
    {
        anim.SetFloat("long",距离);
        anim.SetFloat("xue",myHP.Health);
        // Integer overload: yields 1 to 5.
        anim.SetFloat("Random",Random.Range(1,6));
    }

    /// <summary>
    /// 碰撞自动调转方向
    /// </summary>
    private void 返回()
    {
        if (touchWall())
        {
            // Hitting a wall mirrors the body, the name plate and face together so they stay
            // consistent.
            m_transform.localScale=new Vector3(-m_transform.localScale.x,m_transform.localScale.y,0);
            name.localScale=new Vector3(-name.localScale.x,name.localScale.y,0);
            face=-face;
        }
        
    }

    /// <summary>
    /// 子弹1
    /// </summary>
    /// <param name="子弹">实例化出子弹预制体</param>
    private void NEW(Transform 子弹)
    {
        Transform bullet;
        // Both branches give the same direction from face; they only differ in mirroring the
        // bullet when this enemy's x scale is negative.
        if (m_transform.localScale.x>0)
        {
            bullet=Instantiate(子弹,m_transform.position,m_transform.rotation);//实例化
            bullet.localScale=new Vector3(bullet.localScale.x,bullet.localScale.y,0);
            怪物弓箭 bow=bullet.GetComponent<怪物弓箭>();
            bow.伤害=伤害;
            bow.Dir=new Vector3(face,0,0);
        }
        else
        {
            bullet=Instantiate(子弹,m_transform.position,m_transform.rotation);
            bullet.localScale=new Vector3(-bullet.localScale.x,bullet.localScale.y,0);
            怪物弓箭 bow=bullet.GetComponent<怪物弓箭>();
            bow.伤害=伤害;
            bow.Dir=new Vector3(face,0,0);
        }
    }
    private void 移到玩家的子弹(Transform 子弹)
    {
        Transform bullet;
        // Spawns at the player's position rather than at this enemy.
        bullet=Instantiate(子弹,Player.position,m_transform.rotation);
        bullet.localScale=new Vector3(bullet.localScale.x,bullet.localScale.y,0);
        怪物弓箭 bow=bullet.GetComponent<怪物弓箭>();
        bow.伤害=伤害;
        bow.Dir=new Vector3(face,0,0);
    }
    IEnumerator 快慢刀()
    {
        // Picks one of five speeds, from 0.6 to 1.25, for 0.3 scaled seconds, then restores normal
        // speed.
        switch (Random.Range(0,5))
        {
            case 0:
                anim.speed=0.6f; break;
            case 1:
                anim.speed=0.75f; break;
            case 2:
                anim.speed=0.8f; break;
            case 3:
                anim.speed=1.1f; break;
            case 4:
                anim.speed=1.25f; break;
        }
            Debug.Log(anim.speed);
            yield return new WaitForSeconds(0.3f);
            anim.speed=1;
    }
    /// <summary>
    /// 子弹
    /// </summary>
    /// <param name="子弹">实例化出子弹预制体</param>
    private void 砸地弹幕(Transform 子弹)
    {
        Transform bullet;
        bullet=Instantiate(子弹,m_transform.position,m_transform.rotation);//实例化
        bullet.localScale=new Vector3(bullet.localScale.x,bullet.localScale.y,0);
        怪物弓箭 bow=bullet.GetComponent<怪物弓箭>();
        bow.伤害=伤害;
        bow.Dir=new Vector3(face,0,0);

        // Second bullet is mirrored and sent the opposite way, so the pair spreads to both sides.
        bullet=Instantiate(子弹,m_transform.position,m_transform.rotation);
        bullet.localScale=new Vector3(-bullet.localScale.x,bullet.localScale.y,0);
        bow=bullet.GetComponent<怪物弓箭>();
        bow.伤害=伤害;
        bow.Dir=new Vector3(-face,0,0);
    }

    /// <summary>
    /// 射向玩家
    /// </summary>
    /// <param name="子弹"></param>
    private void 面向玩家子弹(Transform 子弹)
    {
        Transform bullet;
        bullet=Instantiate(子弹,m_transform.position,m_transform.rotation);//实例化
        bullet.localScale=new Vector3(bullet.localScale.x,bullet.localScale.y,0);
        怪物弓箭 bow=bullet.GetComponent<怪物弓箭>();
        bow.伤害=伤害;
        // Direction is not normalized here, so its length equals the current distance to the
        // player.
        bow.Dir=Player.position-transform.position;
    }

    /// <summary>
    /// 近战伤害
    /// </summary>
    private void att()
    {
        // Swing side comes from the sign of the x scale. The ray length is 刀气长度 and layer 0 is
        // excluded.
        if (m_transform.localScale.x>0)
        {
            //射线检测   射线原点和方向
            Ray2D ray=new Ray2D(transform.position,Vector2.right);//射线
            RaycastHit2D hit1=Physics2D.Raycast(ray.origin,ray.direction,刀气长度,layerMask);//射线与攻击范围碰撞检测
            // Only the first collider hit counts, so any other collider in front of the player
            // blocks the damage.
            if (hit1.collider!=null&&hit1.transform.gameObject.CompareTag("Player"))//打中玩家
            {
                Player.GetComponent<HealthController>().GetHurt(伤害);//扣血
            }
        }
        else
        {
            //射线检测   射线原点和方向
            Ray2D ray=new Ray2D(transform.position,Vector2.left);//射线
            RaycastHit2D hit1=Physics2D.Raycast(ray.origin,ray.direction,刀气长度,layerMask);//射线与攻击范围碰撞检测
            if (hit1.collider!=null&&hit1.transform.gameObject.CompareTag("Player"))//打中玩家
            {
                Player.GetComponent<HealthController>().GetHurt(伤害);//扣血
            }
        }
    }
}
