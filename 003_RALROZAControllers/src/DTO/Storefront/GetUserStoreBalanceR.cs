/*
 * Holds five int values: a balance, two counts, and a price for each of those counts.
 */
using System;

namespace Controllers.DTO.Storefront
{
	public class GetUserStoreBalanceR
	{
		public int Balance { get; set; }
		public int TitleSlots { get; set; }
		public int SavvyQueries { get; set; }
		public int TitleSlotPrice { get; set; }
		public int SavvyQueryPrice { get; set; }
	}
}
