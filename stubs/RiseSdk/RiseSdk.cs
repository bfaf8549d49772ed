// Stand-in for the RiseSdk ad, rating and billing SDK: shows no ads, opens nothing, and answers every payment unpaid.
using UnityEngine;

public class RiseSdk
{
	public enum PaymentResult
	{
		Success,
		Failure,
		Confirmation
	}

	private static RiseSdk instance;
	// Only AnswerPaidForTest changes this; everything else gets Failure.
	private static bool answerPaid;

	public static RiseSdk Instance
	{
		get
		{
			if(instance == null)
			{
				instance = new RiseSdk();
			}
			return instance;
		}
	}

	// For tests only: makes Pay answer Success (true) or Failure again (false).
	public static void AnswerPaidForTest(bool paid)
	{
		answerPaid = paid;
	}

	public void Init()
	{
		Debug.Log("RiseSdk: Init");
	}

	// The SDK's exit dialog; nothing is shown and the game keeps running.
	public void OnExit()
	{
		Debug.Log("RiseSdk: OnExit (no exit dialog)");
	}

	public void ShowAd(string placement)
	{
		Debug.Log("RiseSdk: ShowAd " + placement + " (no ad shown)");
	}

	public void Rate()
	{
		Debug.Log("RiseSdk: Rate (no store page)");
	}

	// Answers at once through RiseSdkListener.OnPaymentEvent.
	public void Pay(int billId)
	{
		PaymentResult result = answerPaid ? PaymentResult.Success : PaymentResult.Failure;
		Debug.Log("RiseSdk: Pay " + billId + " -> " + result);
		RiseSdkListener.RaisePaymentEvent(result, billId);
	}
}
