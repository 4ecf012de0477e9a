// Stand-in for the in-app billing plug-in's store inventory (Soomla.Store): nothing is paid unless a test marks it owned.
using System.Collections.Generic;

namespace Soomla.Store
{
	public static class StoreInventory
	{
		public static HashSet<string> Owned = new HashSet<string>();

		public static bool NonConsumableItemExists(string itemId)
		{
			return Owned.Contains(itemId);
		}
	}
}
