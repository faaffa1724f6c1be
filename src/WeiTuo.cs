/*
 * Asset that, when Play runs, calls method s on object go through SendMessage.
 */
using UnityEngine;

[CreateAssetMenu(fileName="new itemIDList",menuName="#Tool/New WeiTuo")]
public class WeiTuo : ScriptableObject//委托函数
{
    [Header("挂有委托的物体")]
    public GameObject go;
    [Header("委托的函数名")]
    public string s;

    public void Play()
    {
        go.SendMessage(s);
    }
}
