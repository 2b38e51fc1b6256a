// Stand-in for the Android billing plug-in and the store behind it. Every answer comes in a later
// frame, from its own Update. It answers unpaid to every purchase unless a test sets paid.
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// In this stub a purchase never shows a store screen. The outcome is decided at once from the
/// product list and the paid flag, though the answer still waits for Update.
/// </summary>
public class SA_Singleton<T> where T : MonoBehaviour, new()
{
	private static T _instance;

	public static T instance
	{
		get { return _instance ?? (_instance = new GameObject(typeof(T).Name).AddComponent<T>()); }
	}
}

public enum GooglePurchaseState
{
	PURCHASED,
	CANCELED,
	REFUNDED
}

public class GooglePurchaseTemplate
{
	public string SKU;

	public string orderId;

	public string packageName;

	public string token;

	public GooglePurchaseState state;

	public long time;

	public string originalJson;
}

public class BillingResult
{
	public const int OK = 0;

	public const int USER_CANCELED = 1;

	public const int ITEM_UNAVAILABLE = 4;

	public const int ITEM_NOT_OWNED = 8;

	public readonly int response;

	public readonly string message;

	public readonly GooglePurchaseTemplate purchase;

	public BillingResult(int response, string message, GooglePurchaseTemplate purchase = null)
	{
		this.response = response;
		this.message = message;
		this.purchase = purchase;
	}

	public bool isSuccess
	{
		get { return response == OK; }
	}
}

public class AndroidInventory
{
	internal readonly Dictionary<string, GooglePurchaseTemplate> _purchases = new Dictionary<string, GooglePurchaseTemplate>();

	public bool IsProductPurchased(string SKU)
	{
		return _purchases.ContainsKey(SKU);
	}
}

public class AndroidInAppPurchaseManager : MonoBehaviour
{
	public static event Action<BillingResult> ActionBillingSetupFinished = delegate { };

	public static event Action<BillingResult> ActionRetrieveProducsFinished = delegate { };

	public static event Action<BillingResult> ActionProductPurchased = delegate { };

	public static event Action<BillingResult> ActionProductConsumed = delegate { };

	/// <summary>
	/// Whether the buyer pays. Only a test sets it.
	/// </summary>
	public bool paid;

	public readonly AndroidInventory inventory = new AndroidInventory();

	private readonly List<string> _products = new List<string>();

	private readonly List<Action> _answers = new List<Action>();

	public void addProduct(string SKU)
	{
		_products.Add(SKU);
	}

	public void loadStore()
	{
		// Setup here always answers OK without touching any billing service. The real plug-in
		// passes on what the billing service reports, and that can be a failure.
		_answers.Add(() => ActionBillingSetupFinished(new BillingResult(BillingResult.OK, "Setup successful")));
	}

	public void retrieveProducDetails()
	{
		_answers.Add(() => ActionRetrieveProducsFinished(new BillingResult(BillingResult.OK, _products.Count + " products retrieved")));
	}

	public void purchase(string SKU)
	{
		BillingResult result;
		if (!_products.Contains(SKU))
		{
			result = new BillingResult(BillingResult.ITEM_UNAVAILABLE, "Item unavailable: " + SKU);
		}
		else if (!paid)
		{
			result = new BillingResult(BillingResult.USER_CANCELED, "Not paid: " + SKU);
		}
		else
		{
			var bought = new GooglePurchaseTemplate
			{
				SKU = SKU,
				orderId = Guid.NewGuid().ToString(),
				packageName = AppDomain.CurrentDomain.FriendlyName,
				token = Guid.NewGuid().ToString("N"),
				state = GooglePurchaseState.PURCHASED,
				time = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()
			};
			bought.originalJson = JsonMapper.ToJson(new { bought.orderId, bought.packageName, productId = SKU, purchaseTime = bought.time, purchaseToken = bought.token });
			inventory._purchases[SKU] = bought;
			result = new BillingResult(BillingResult.OK, "Purchased: " + SKU, bought);
		}
		_answers.Add(() => ActionProductPurchased(result));
	}

	public void consume(string SKU)
	{
		GooglePurchaseTemplate owned;
		var result = inventory._purchases.TryGetValue(SKU, out owned)
			? new BillingResult(BillingResult.OK, "Consumed: " + SKU, owned)
			: new BillingResult(BillingResult.ITEM_NOT_OWNED, "Not owned: " + SKU);
		inventory._purchases.Remove(SKU);
		_answers.Add(() => ActionProductConsumed(result));
	}

	private void Update()
	{
		var answers = _answers.ToArray();
		_answers.Clear();
		foreach (var answer in answers)
		{
			answer();
		}
	}
}
