/*
 * Pickup that fires once when the Player enters its trigger. It spawns an effect and adds 增加 to
 * the PlayerPrefs counter named by Jia. It stores 0 under Address and saves, then runs a coroutine
 * that freezes movement for two seconds and applies the stat change before hiding itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

public class 收集品 : MonoBehaviour
{
    public Transform 特效;
    public string Address;
    public  int 增加=5;
    
    [Header("值为HP或Bule")]
    public string Jia;
    bool b;
    public GameObject zimu;

    IEnumerator IE()
    {
     
        PlayerMovement m=GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMovement>();
        m.enabled=false;
        yield return new WaitForSeconds(2f);
        m.enabled=true;
        GameObject z=Instantiate(zimu,transform.position,transform.rotation);
        z.SetActive(true);
        if (Jia=="HP")
        {
            //更新基础生命值
            HealthController h=GameObject.FindGameObjectWithTag("Player").GetComponent<HealthController>();
            // Max health is rebuilt from the stored total, e.g. a stored HP of 15 gives 95, and
            // current health is refilled to it.
            h.HealthSlider.maxValue=80+PlayerPrefs.GetInt("HP");
            h.Health=h.HealthSlider.maxValue;
        }else if (Jia=="Att")
        {
            //更新角色伤害
            GameObject.Find("延乔").GetComponent<角色>().角色伤害+=增加;
        }
        
        // Deactivating is the last step because Unity stops a coroutine whose GameObject goes
        // inactive.
        gameObject.SetActive(false);
    }
    void Start()
    {
    }

    void Update()
    {
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag=="Player")
        {
            // b blocks repeat triggers while the coroutine runs, so the counter is only increased
            // once.
            if (b)
            {
                return;
            }
            b=true;
            Instantiate(特效,this.transform.position,Quaternion.identity);//实例化特效
            PlayerPrefs.SetInt(Jia,PlayerPrefs.GetInt(Jia)+增加);
            PlayerPrefs.SetInt(Address,0);
            PlayerPrefs.Save();
            StartCoroutine(IE());
        }
    }
}
