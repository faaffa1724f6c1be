/*
 * Timeline clip asset that, when the graph is built, fills a DUIHUA template with this clip's
 * dialog reference, text, stop flag and director, then returns a ScriptPlayable made from it. The
 * DUIHUA behaviour receives only what is set here.
 */
using System;
using UnityEngine.UI;

using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

// 动画片段的操作数据。该类描述了片段的基本设置信息。
[Serializable]
// 继承自一个Playable的资产。
public class NewPlayableAsset : PlayableAsset
{
    [Header("对话框")]
    public ExposedReference<Text> dialog;//获取对话框
    public string s;
    private Text _dialog;
    [Multiline(3)]
    public string dialogStr;//判定对话内容

    public bool IsStoped;
    public  PlayableDirector pd;
    // PlayableAsset的重写函数。
    public override Playable CreatePlayable(PlayableGraph graph, GameObject go)
    {
        DUIHUA x=new DUIHUA();//实例化植入脚本
        x.dialog=this.dialog;//获取对话文本
        x.dialogStr=this.dialogStr;//获取对话内容
        x.IsStopped=this.IsStoped;
        x.pd=this.pd;
        
        // The final argument gives the playable zero inputs, since it only carries dialogue data.
        return ScriptPlayable<DUIHUA>.Create(graph, x,0);//使脚本生效
    }
}
