// Stand-in for the Soomla store plug-in: item balances kept in memory; the billing service is not
// rebuilt, so nothing is bought.
using System;
using System.Collections.Generic;

namespace Soomla.Store
{
	public static class SoomlaStore
	{
		public static void StopIabServiceInBg()
		{
			Console.WriteLine("Store billing service stopped");
		}
	}

	public static class StoreInventory
	{
		static Dictionary<string, int> balances = new Dictionary<string, int>();

		public static void GiveItem(string itemId, int amount)
		{
			balances[itemId] = GetItemBalance(itemId) + amount;
		}

		public static int GetItemBalance(string itemId)
		{
			int balance;
			balances.TryGetValue(itemId, out balance);
			return balance;
		}
	}
}
