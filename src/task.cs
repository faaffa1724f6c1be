/*
 * Asset describing a task with a name, summary and following task; 完成任务 invokes its 结果 event.
 */
using UnityEngine;
using UnityEngine.Events;

[CreateAssetMenu(fileName = "new Task", menuName = "#New Task")]
public class task : ScriptableObject
{
    public string 任务名称;
    public string 任务简述;
    public UnityEvent 结果;
    public task 下一个任务;
    [Header("轮询的函数名")] public string lis;

    public void 完成任务()
    {
        结果.Invoke();
    }
}
