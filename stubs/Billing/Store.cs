// Stand-in for the app store's in-app billing: no purchase is ever paid here. Only a test's own call
// (PayNextPurchase) makes the next purchase answer paid.
using System;

namespace Billing
{
	public static class Store
	{
		static bool payNext;

		/// <summary>Starts a purchase; the answer comes back through onResult.</summary>
		public static void Purchase(string productId, Action<bool> onResult)
		{
			bool paid = payNext;
			payNext = false;
			UnityEngine.Engine.Print("[Billing] purchase " + productId + ": " + (paid ? "paid" : "not paid"));
			onResult(paid);
		}

		public static void PayNextPurchase() { payNext = true; }
	}
}
