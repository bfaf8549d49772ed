// Stand-in for the RiseSdk listener that passes the SDK's answers to the game.
using System;

public class RiseSdkListener
{
	public static event Action<RiseSdk.PaymentResult, int> OnPaymentEvent;

	internal static void RaisePaymentEvent(RiseSdk.PaymentResult result, int billId)
	{
		Action<RiseSdk.PaymentResult, int> handler = OnPaymentEvent;
		if(handler != null)
		{
			handler(result, billId);
		}
	}
}
