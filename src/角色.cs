using UnityEngine;

/// <summary>
/// A team member: its weapon and sprite, its stored health and its damage.
/// </summary>
public class 角色 : MonoBehaviour
{
    public item weapon;
    public SpriteRenderer sprite;
    public float xue;
    public int 角色伤害;
}
