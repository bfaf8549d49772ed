using UnityEngine;

/// <summary>
/// Holding a water lily or lily pad.
/// </summary>
public class HoldWaterLilyState : HandState
{
}
