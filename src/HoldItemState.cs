using UnityEngine;

/// <summary>
/// Holding a plain item that is neither a block, a tool nor food: it only digs, as the free hand.
/// </summary>
public class HoldItemState : HandState
{
}
