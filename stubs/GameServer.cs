// Stand-in for the game server's purchase receipt check.
using System.Collections;

public static class GameServer
{
	/// <summary>
	/// Accepts a receipt whose purchase_state says purchased and that has a token.
	/// </summary>
	public static bool ValidatePurchase(Hashtable receipt)
	{
		return (receipt["purchase_state"] as string) == GooglePurchaseState.PURCHASED.ToString()
			&& !string.IsNullOrEmpty(receipt["purchase_token"] as string);
	}
}
