/*
 * Runs a chain of tasks and shows progress in this object's Text: StartTask launches the coroutine
 * named by the current task's lis, and 击败敌人 waits for its target to vanish, then advances to the
 * next task.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class TaskManager : MonoBehaviour
{
    public task CurrentTask;
    public task[] TaskList;
    Text text;
    private void Start()
    {
        text = this.GetComponent<Text>();
    }
    IEnumerator 刷新(task tas)//显示完成，并更新任务简述
    {
        text.text = "完成任务！";
        yield return new WaitForSeconds(1);
        text.text ="任务描述: "+ tas.任务简述;
    }
   public IEnumerator 击败敌人(GameObject g)//判断是否击败敌人
    {
        yield return new WaitForSeconds(2);
        // A destroyed GameObject compares equal to null here, so destroying the target ends the
        // two-second polling.
        if (g != null)
        {
            StartCoroutine(击败敌人(g));
        }
        else
        {
            CurrentTask.完成任务();
            CurrentTask = CurrentTask.下一个任务;
            StartCoroutine(刷新(CurrentTask));
        }
    }
  public void StartTask(GameObject o)//开始任务监听
    {
        StartCoroutine(CurrentTask.lis,o);
    }
}
