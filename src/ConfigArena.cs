/*
 * Holds arena settings: two constants, a cost table for buying extra entries, and a reward table
 * by rank. Init fills Rewards with 18 entries and GetReward reads them by index, so Init must run
 * before any GetReward call.
 */
using System.Collections.Generic;

namespace Hotfix
{
	public static class ConfigArena
	{
		public const int FightCount = 5;
		public const int BuyMaxCount = 20;
		public static List<Reward> Rewards;
		
		/// <summary>
		/// Cost steps up with the number already bought: 0–1 cost 5, 2–4 cost 10, 5–8 cost 20, 9–13
		/// cost 40, and 14 or more cost 80. For example, 7 fails the &lt; 2 and &lt; 5 checks and
		/// passes &lt; 9, so it returns BuyMaxCount, which is 20. Negative counts fall into the
		/// first tier.
		/// </summary>
		public static int GetBuyCountCost(int crtBuyCount)
		{
			if (crtBuyCount < 2)
			{
				return 5;
			}
			if (crtBuyCount < 5)
			{
				return 10;
			}
			if (crtBuyCount < 9)
			{
				return BuyMaxCount;
			}
			if (crtBuyCount < 14)
			{
				return 40;
			}

			return 80;
		}
		
		/// <summary>
		/// Ranks 1 to 10 each get their own entry at rank - 1, so rank must be at least 1. Higher
		/// ranks share banded entries 10 to 17. For example, rank 37 passes rank &lt;= 50 and
		/// returns Rewards[11]: 195 Diamond, 68500 Coin and 840 Glory.
		/// </summary>
		public static Reward GetReward(int rank)
		{
			if (rank <= 10)
			{
				return Rewards[rank - 1];
			}
			if (rank <= 20)
			{
				return Rewards[10];
			}
			if (rank <= 50)
			{
				return Rewards[11];
			}
			if (rank <= 100)
			{
				return Rewards[12];
			}
			if (rank <= 200)
			{
				return Rewards[13];
			}
			if (rank <= 300)
			{
				return Rewards[14];
			}
			if (rank <= 500)
			{
				return Rewards[15];
			}
			if (rank <= 1000)
			{
				return Rewards[16];
			}
			return Rewards[17];
		}

		public static void Init()
		{
			List<Reward> rs = new List<Reward>();
            rs.Add(new Reward(){ Diamond = 500, Coin = 100000, Glory = 1000});
			rs.Add(new Reward() { Diamond = 430, Coin = 94000, Glory = 980 });
			rs.Add(new Reward() { Diamond = 380, Coin = 89000, Glory = 960 });
			rs.Add(new Reward() { Diamond = 340, Coin = 85000, Glory = 950 });
			rs.Add(new Reward() { Diamond = 300, Coin = 81000, Glory = 940 });
			rs.Add(new Reward() { Diamond = 270, Coin = 78000, Glory = 930 });
			rs.Add(new Reward() { Diamond = 240, Coin = 76000, Glory = 920 });
			rs.Add(new Reward() { Diamond = 225, Coin = 74000, Glory = 910 });
			rs.Add(new Reward() { Diamond = 215, Coin = 73500, Glory = 900 });
			rs.Add(new Reward() { Diamond = 210, Coin = 73000, Glory = 880 });
			rs.Add(new Reward() { Diamond = 200, Coin = 71000, Glory = 860 });
			rs.Add(new Reward() { Diamond = 195, Coin = 68500, Glory = 840 });
			rs.Add(new Reward() { Diamond = 190, Coin = 66500, Glory = 820 });
			rs.Add(new Reward() { Diamond = 180, Coin = 64000, Glory = 800 });
			rs.Add(new Reward() { Diamond = 170, Coin = 61500, Glory = 780 });
            rs.Add(new Reward() { Diamond = 150, Coin = 56000, Glory = 750 });
            rs.Add(new Reward() { Diamond = 120, Coin = 46500, Glory = 600 });
            rs.Add(new Reward() { Diamond = 100, Coin = 38500, Glory = 500 });

			// The list is built locally and published in one assignment, so readers never see a
			// partly filled table.
			Rewards = rs;
		}

		public class Reward
		{
			public int Diamond;
			public int Coin;
			public int Glory;
		}
	}
}
