// Stand-in for the app store's billing (not the store): no purchase is ever paid here. Only a test may set
// bPaidForTest, to see what the game does with a paid purchase.
using UnityEngine;

public static class InAppStore
{
	public static bool bPaidForTest = false;

	public static bool BuyProduct(string sProductId)
	{
		Debug.Log("Store: " + sProductId + (bPaidForTest ? " paid" : " not paid"));
		return bPaidForTest;
	}
}
