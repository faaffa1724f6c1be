using UnityEngine;

/// <summary>
/// The player's team: 队伍 holds the members, ii the active one, bule the energy.
/// </summary>
public class 切换角色 : MonoBehaviour
{
    public GameObject[] 队伍;
    public int ii;
    public int bule;
}
