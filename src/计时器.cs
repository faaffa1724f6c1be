/*
 * Counts minutes of play, loads and saves the total under the PlayerPrefs key "Time", and shows it
 * on this object's Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class 计时器 : MonoBehaviour
{
    //定义引用
    public int time;
    public float timer;
    Text t;

    private void Start()
    {
        //引用
        t = GetComponent<Text>();
        //判断是否存在Time的存储信息,如果有则读取如果没有则创建
        if (PlayerPrefs.HasKey("Time"))
        {
            time = PlayerPrefs.GetInt("Time");
            t.text = time.ToString() + "min";
        }
        else
        {
            PlayerPrefs.SetInt("Time", 0);
        }
    }

    private void Update()
    {
        timer += Time.deltaTime;
        // Once timer passes 60 seconds, one minute is added and saved, and timer restarts at 0, so
        // any seconds beyond 60 are dropped.
        if (timer > 60)
        {
            time = time + 1;
            PlayerPrefs.SetInt("Time", time);
            t.text = time.ToString() + "min";
            timer = 0;
        }
    }
}
