/*
 * Drives a purchase through Game's PurchaseManager to the billing manager, whose answers only
 * arrive in its Update. For that reason Buy runs three frames, which leaves room for the purchase
 * answer and the answers it leads to. A paid SKU must end up out of the inventory and raise
 * OnPurchaseSucceed exactly once.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PurchaseTests
{
	private readonly List<string> _succeeded = new List<string>();

	private readonly List<BillingResult> _purchased = new List<BillingResult>();

	public PurchaseTests()
	{
		Program.StartGame();
	}

	private static AndroidInAppPurchaseManager Store
	{
		get { return SA_Singleton<AndroidInAppPurchaseManager>.instance; }
	}

	private void Buy(string sku, bool paid)
	{
		// Subscribing per call and unsubscribing in finally stops these shared events from gaining
		// handlers across tests. Leftover handlers would record one result several times.
		Game.Instance.EventManager.OnPurchaseSucceed += _succeeded.Add;
		AndroidInAppPurchaseManager.ActionProductPurchased += _purchased.Add;
		Store.paid = paid;
		try
		{
			Game.Instance.PurchaseManager.Purchase(sku);
			for (var i = 0; i < 3; i++)
			{
				Engine.Frame();
			}
		}
		finally
		{
			// The store is one shared object, so paid is reset for the tests that follow.
			Store.paid = false;
			Game.Instance.EventManager.OnPurchaseSucceed -= _succeeded.Add;
			AndroidInAppPurchaseManager.ActionProductPurchased -= _purchased.Add;
		}
	}

	[Fact]
	public void APaidPurchaseIsConsumedCheckedAndRaisesOnPurchaseSucceedOnce()
	{
		Assert.True(AndroidGamePaymentManager.isInited);
		// Init is called again after StartGame's setup. The single entry in _succeeded shows that
		// a repeat Init does not make one purchase succeed twice.
		Game.Instance.PurchaseManager.Init();

		Buy("coins_small", true);

		Assert.Equal(new[] { "coins_small" }, _succeeded);
		Assert.False(Store.inventory.IsProductPurchased("coins_small"));
	}

	[Fact]
	public void AnUnpaidPurchaseOrAnUnknownSkuFailsAndRaisesNothing()
	{
		Buy("coins_large", false);
		// This SKU is paid but was never listed, so the store answers ITEM_UNAVAILABLE before it
		// looks at paid.
		Buy("coins_unknown", true);

		Assert.Equal(new[] { BillingResult.USER_CANCELED, BillingResult.ITEM_UNAVAILABLE }, _purchased.ConvertAll(r => r.response));
		Assert.False(Store.inventory.IsProductPurchased("coins_large"));
		Assert.Empty(_succeeded);
	}

	[Fact]
	public void GetProductInfoFindsListedProductsOnly()
	{
		var purchaseManager = Game.Instance.PurchaseManager;

		Assert.Equal("coins_small", purchaseManager.GetProductInfo("coins_small")["productID"].ToString());
		Assert.Equal("coins_large", purchaseManager.GetProductInfo("coins_large")["productID"].ToString());
		// A SKU that is not among the listed products gives null.
		Assert.Null(purchaseManager.GetProductInfo("coins_unknown"));
	}
}
