// Stand-in for the billing plug-in (a store's billing service): it answers unpaid. A purchase
// fails and a restore or an inventory query finds nothing owned, unless a test's own call has
// made a product owned.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public class Purchase
	{
		public string productId;
	}

	public static class IAP
	{
		internal static List<string> owned = new List<string>();

		/// <summary>For tests only: no start, setting or command of the game calls it.</summary>
		public static void testOwnProduct(string productId)
		{
			owned.Add(productId);
		}

		public static void init(string androidPublicKey)
		{
		}

		public static void requestProductData(string[] iosProductIdentifiers, string[] androidSkus, Action<List<string>> completionHandler)
		{
			completionHandler(new List<string>(androidSkus));
		}

		public static void restoreCompletedTransactions(Action<string> completionHandler)
		{
			Debug.Log("[billing] restore: " + owned.Count + " owned");
			foreach (string productId in owned.ToArray()) completionHandler(productId);
		}

		public static void purchaseConsumableProduct(string productId, Action<bool> completionHandler)
		{
			purchaseNonconsumableProduct(productId, completionHandler);
		}

		public static void purchaseNonconsumableProduct(string productId, Action<bool> completionHandler)
		{
			bool paid = owned.Contains(productId);
			Debug.Log("[billing] purchase of " + productId + (paid ? " completed" : " declined"));
			completionHandler(paid);
		}
	}

	public static class GoogleIAB
	{
		public static void queryInventory(string[] skus)
		{
			List<Purchase> purchases = new List<Purchase>();
			foreach (string sku in skus)
				if (IAP.owned.Contains(sku)) purchases.Add(new Purchase { productId = sku });
			Debug.Log("[billing] inventory: " + purchases.Count + " owned");
			GoogleIABManager.Raise(purchases, new List<string>(skus));
		}
	}

	public static class GoogleIABManager
	{
		public static event Action<List<Purchase>, List<string>> queryInventorySucceededEvent;

		internal static void Raise(List<Purchase> purchases, List<string> skus)
		{
			if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(purchases, skus);
		}
	}

	public static class Utils
	{
		public static void logObject(object obj)
		{
			Debug.Log(obj);
		}
	}
}
