// Stand-in for the Prime31 billing plug-in: it always answers unpaid. Every purchase fails and a
// restore finds nothing, unless a test's own call has marked a product as owned.
using System;
using System.Collections.Generic;

namespace Prime31
{
	/// <summary>
	/// Billing requests. Each answer comes back at once, during the call, through the events of
	/// GoogleIABManager.
	/// </summary>
	public static class GoogleIAB
	{
		public const string UNPAID_REASON = "unpaid: billing is not available here";

		static readonly HashSet<string> ownedProducts = new HashSet<string>();

		/// <summary>
		/// Buys one product. It fails with UNPAID_REASON unless a test has marked the product owned.
		/// </summary>
		public static void purchaseProduct(string sku)
		{
			Console.WriteLine("[Billing] purchase " + sku);
			if (ownedProducts.Contains(sku))
				GoogleIABManager.raisePurchaseSucceeded(sku);
			else
				GoogleIABManager.raisePurchaseFailed(sku, UNPAID_REASON);
		}

		/// <summary>
		/// Asks which of the given products are owned. The answer is empty unless a test marked
		/// some of them.
		/// </summary>
		public static void queryInventory(string[] skus)
		{
			Console.WriteLine("[Billing] query inventory");
			List<string> owned = new List<string>();
			foreach (string sku in skus)
			{
				if (ownedProducts.Contains(sku))
					owned.Add(sku);
			}
			GoogleIABManager.raiseQueryInventorySucceeded(owned);
		}

		/// <summary>
		/// Only a test's own call may use this: marks a product as paid for, so that buying or
		/// restoring it succeeds. Nothing of the game, the player or any setting or file calls it.
		/// The mark lives in memory only.
		/// </summary>
		public static void markOwnedForTest(string sku)
		{
			ownedProducts.Add(sku);
		}

		/// <summary>
		/// Only a test's own call may use this: forgets every mark, back to unpaid.
		/// </summary>
		public static void resetForTest()
		{
			ownedProducts.Clear();
		}
	}

	/// <summary>
	/// The billing's answers.
	/// </summary>
	public static class GoogleIABManager
	{
		public static event Action<string> purchaseSucceededEvent;
		public static event Action<string, string> purchaseFailedEvent;
		public static event Action<List<string>> queryInventorySucceededEvent;

		internal static void raisePurchaseSucceeded(string sku)
		{
			if (purchaseSucceededEvent != null)
				purchaseSucceededEvent(sku);
		}

		internal static void raisePurchaseFailed(string sku, string reason)
		{
			if (purchaseFailedEvent != null)
				purchaseFailedEvent(sku, reason);
		}

		internal static void raiseQueryInventorySucceeded(List<string> owned)
		{
			if (queryInventorySucceededEvent != null)
				queryInventorySucceededEvent(owned);
		}
	}
}
