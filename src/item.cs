/*
 * Defines an item asset created from the editor's asset menu, holding display data, numeric stats,
 * a material, an element and a size defaulting to 1.
 */
using UnityEngine;

//指示Unity中的项目创建菜单
[CreateAssetMenu(menuName = "#物品/New Item", fileName = "new item")]
public class item : ScriptableObject
{
    //物品的基本属性
    public string 物品名称;
    public Sprite 物品图片;
    public float number;
    [TextArea]
    public string 物品描述;
    public int 物品ID;
    public int 物品类型;
    public string 函数;

    public Vector3 加成;

    public Material 颜色;
    [Header("红，黄，绿，蓝，紫，白")]
    public 元素类型 元素;

    [Header("刀气大小")]
    public float size=1;
}
