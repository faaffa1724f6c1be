using UnityEngine;

/// <summary>
/// The player's attack keys, handed on by PlayerMovement at Start.
/// </summary>
public class attack : MonoBehaviour
{
    public KeyCode 切换武器键;
    public KeyCode 攻击键;
}
