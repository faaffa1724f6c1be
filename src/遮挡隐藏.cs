/*
 * Tweens this sprite to col over half a second when a Player-tagged collider enters its trigger.
 */
using DG.Tweening;
using UnityEngine;

public class 遮挡隐藏 : MonoBehaviour
{
    //定义引用
    SpriteRenderer sp;
    //另一颜色
    public Color  col;

    private void Start()
    {
        //引用
        sp = GetComponent<SpriteRenderer>();
    }

    /// <summary>
    /// Only trigger entry is handled, so the colour stays at col after the player leaves.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "Player")
        {
            Debug.Log("D");

            //执行透明度变化
            sp.DOColor(col, 0.5f);

        }
    }
}
