/*
 * Asset holding a list of item references, created from the asset menu.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName="new itemIDList",menuName="#物品/New ItemID List")]
public class 物品ID列表 : ScriptableObject
{
    public List<item> list;
}
