/*
 * Extension that looks up a round's DropCards ids in ConfigCards.Cards and returns a new list
 * sorted by ascending Rate, rarest first.
 */
using System.Collections.Generic;

namespace Hotfix
{
	public static class ConfigBossEx
	{
		public static List<ConfigCards.Card> GetSortedRateCards(this ConfigFBExp.Round self)
		{
			List<ConfigCards.Card> cs = new List<ConfigCards.Card>();
			foreach (int index in self.DropCards)
			{
				cs.Add(ConfigCards.Cards[index]);
			}

			cs.Sort((c1, c2) =>
			{
				if (c1.Rate < c2.Rate) { return -1; }
				if (c1.Rate > c2.Rate) { return 1; }
				return 0;
			});
			return cs;
		}
	}
}
