/*
 * Compass handling, in which all touch input is ignored, so holding the compass never digs or
 * targets.
 */
using UnityEngine;
using System.Xml.Serialization;

public class HoldCompassState : HandState
{
	/// <summary>
	/// Also hides the compass indicator that HandHolder.SetHoldItem shows for this item.
	/// </summary>
	public override void InterruptCurrentAction()
	{
		base.InterruptCurrentAction();
		IndicatorManager.instance.HideCompass();
	}
	
	public override void OnInputClick(Vector2 touchPos)
	{
	}
	
	public override void OnInputTouchStay(Vector2 touchPos)
	{
	}
	
	public override void OnInputTouchStayEnd(Vector2 touchPos)
	{
	}
	
	public override void OnInputTouchStayPre(Vector2 touchPos)
	{
	}
	
	public override void OnInputTouchStayStart(Vector2 touchPos)
	{
	}
}
