/*
 * Holds the two Image references that 血条爆出 sets fill amounts on.
 */
using UnityEngine;

public class 血 : MonoBehaviour
{
    //定义引用
    public UnityEngine.UI.Image 本体;
    public UnityEngine.UI.Image 遮罩;
}
