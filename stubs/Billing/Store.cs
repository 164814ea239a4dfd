// Stands in for the store's in-app billing SDK: a purchase is answered unpaid; only a test's own call makes the store pay.
using System;
using UnityEngine;

namespace Billing
{
	/// <summary>A paid purchase: the store's receipt and its signature, for the game's server to check.</summary>
	public class StorePurchase
	{
		public string ProductId { get; internal set; }
		public string Receipt { get; internal set; }
		public string Signature { get; internal set; }
	}

	public static class Store
	{
		static bool pays;
		static int orders;

		public static event Action<StorePurchase> PurchaseSucceeded;
		public static event Action<string> PurchaseFailed;

		/// <summary>For tests only: whether the purchases that follow are paid.</summary>
		public static void PayForTest(bool pay)
		{
			pays = pay;
		}

		/// <summary>Asks the player to pay for the product; the answer comes as one of the events.</summary>
		public static void Purchase(string productId)
		{
			if (!pays)
			{
				Debug.Log("Store: " + productId + " was not paid");
				if (PurchaseFailed != null) PurchaseFailed("unpaid");
				return;
			}
			var purchase = new StorePurchase
			{
				ProductId = productId,
				Receipt = "{\"orderId\":\"order." + ++orders + "\",\"productId\":\"" + productId + "\"}",
				Signature = "test",
			};
			Debug.Log("Store: " + productId + " paid");
			if (PurchaseSucceeded != null) PurchaseSucceeded(purchase);
		}

		/// <summary>Closes a paid purchase once the game has delivered it.</summary>
		public static void Consume(StorePurchase purchase)
		{
			Debug.Log("Store: " + purchase.ProductId + " consumed");
		}
	}
}
