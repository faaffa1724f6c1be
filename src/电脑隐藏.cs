/*
 * Logs a platform message once when the object starts.
 */
using UnityEngine;


public class 电脑隐藏 : MonoBehaviour
{
    void Start()
    {
        Debug.Log("这是安卓平台。。。");
    }

}
