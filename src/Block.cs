using UnityEngine;
using UnityEngine.Tilemaps;

/// <summary>
/// The sample block implementation. You may use this implementation or you may create your own
/// block type that inherits from AbstractBlock. Your implementations must be capable
/// of being serialized by Unity as part of a ScriptableObject and it should implement the interfaces
/// for the additional functionality you would like to provide.
/// Note: This is the minimum setup for a block. 
/// </summary>
public class Block : AbstractBlock
{
}
