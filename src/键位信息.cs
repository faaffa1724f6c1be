/*
 * Asset that stores the twelve default action key bindings, editable per asset from the create
 * menu. 键位类型 lists the same twelve actions in the same order as the fields.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "new JWXX", menuName = "#键位布局")]
public class 键位信息 : ScriptableObject
{
    //定义键盘码属性
    public KeyCode 冲刺键 = KeyCode.H;
    public KeyCode 跳跃键 = KeyCode.W;
    public KeyCode 左移动 = KeyCode.A;
    public KeyCode 右移动 = KeyCode.D;
    public KeyCode 居合键 = KeyCode.L;
    public KeyCode 格挡 = KeyCode.K;
    public KeyCode 互动键位 = KeyCode.Space;
    public KeyCode 攻击键 = KeyCode.J;
    public KeyCode 切换武器键 = KeyCode.Q;
    public KeyCode 技能1 = KeyCode.B;
    public KeyCode 技能2 = KeyCode.N;
    public KeyCode 技能3 = KeyCode.M;
}

//键位类型
public enum 键位类型
{
    /// <summary>
    /// Order matches the KeyCode fields of 键位信息, member for member.
    /// </summary>
    冲刺,
    跳跃键,
    左移动,
    右移动,
    居合键,
    格挡,
    互动键位,
    攻击键,
    切换武器键,
    技能1,
    技能2,
    技能3
}

//套装颜色
public enum 元素类型 { 红, 黄, 绿, 蓝, 紫, 白 }
