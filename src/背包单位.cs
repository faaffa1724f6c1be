using UnityEngine;

/// <summary>
/// An inventory slot holding an item.
/// </summary>
public class 背包单位 : MonoBehaviour
{
    public item i;
}
