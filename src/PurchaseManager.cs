using System;
using Billing;
using Solleren.Eagle.Network;
using UnityEngine;

/// <summary>
/// Buys CP with real money: the store takes the payment, the server consumes the store's receipt
/// and grants the CP, and only then is the purchase closed in the store.
/// </summary>
public class PurchaseManager : MonoBehaviour
{
	static PurchaseManager instance;

	Action<bool> onFinished;

	public static PurchaseManager Instance
	{
		get { return instance; }
	}

	public static void Create()
	{
		if (instance != null)
		{
			return;
		}
		var go = new GameObject("PurchaseManager");
		DontDestroyOnLoad(go);
		instance = go.AddComponent<PurchaseManager>();
	}

	void Awake()
	{
		Store.PurchaseSucceeded += OnPurchaseSucceeded;
		Store.PurchaseFailed += OnPurchaseFailed;
	}

	void OnDestroy()
	{
		Store.PurchaseSucceeded -= OnPurchaseSucceeded;
		Store.PurchaseFailed -= OnPurchaseFailed;
	}

	/// <summary>Buys the product; onFinished(true) once the server has granted its CP, else false.</summary>
	public void Purchase(MasterBillingInfo billing, Action<bool> onFinished)
	{
		this.onFinished = onFinished;
		Store.Purchase(billing.ProductId);
	}

	void OnPurchaseSucceeded(StorePurchase purchase)
	{
		var manager = WebAPIManager.GetInstance();
		var task = manager.WebAPI.Interface.ConsumeAndroidReceiptAsync(purchase.Receipt, purchase.Signature).OnComplete(t =>
		{
			if (t.IsCompleted)
			{
				manager.UserInfo = t.Result.UserInfo;
				Store.Consume(purchase);
				Finish(true);
			}
		});
		// The payment is taken, so a failed call sends the receipt again.
		manager.WebAPI.StartTask(task, () => OnPurchaseSucceeded(purchase));
	}

	void OnPurchaseFailed(string error)
	{
		Debug.Log("[Purchase] not purchased: " + error);
		Finish(false);
	}

	void Finish(bool purchased)
	{
		var finished = onFinished;
		onFinished = null;
		if (finished != null)
		{
			finished(purchased);
		}
	}
}
