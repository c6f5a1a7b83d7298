/*
 * Counters for boosts bought and used per boost type, and for coins spent. AddToTrackingParameters
 * flattens them into a dictionary under fixed keys. The indexer replaces any entries already
 * stored under those keys. An unknown boost type is logged and changes no counter.
 */
using System.Collections.Generic;

namespace alsanor.spiritbubbles.gameplay
{
	public class GameStatisticsModel
	{
		public GameStatistics statistics = new GameStatistics();
	}

	public class GameStatistics
	{
		public class BoostStatistics
		{
			public int removeHingeBoostsBought;

			public int removeHingeBoostsUsed;

			public int fireballBoostsBought;

			public int fireballBoostsUsed;

			public int bombRushBoostsBought;

			public int bombRushBoostsUsed;

			public void AddToTrackingParameters(Dictionary<string, object> dict)
			{
				dict["bst_rm_hinge_bought"] = removeHingeBoostsBought;
				dict["bst_rm_hinge_used"] = removeHingeBoostsUsed;
				dict["bst_fireball_bought"] = fireballBoostsBought;
				dict["bst_fireball_used"] = fireballBoostsUsed;
				dict["bst_bmb_rsh_bought"] = bombRushBoostsBought;
				dict["bst_bmb_rsh_used"] = bombRushBoostsUsed;
			}

			/// <summary>
			/// Adds amount as given. Only RemoveHinge, Fireball and BombRush are counted.
			/// </summary>
			public void AddBoughtBoost(BoostType boostType, int amount)
			{
				switch (boostType)
				{
				case BoostType.RemoveHinge:
					removeHingeBoostsBought += amount;
					break;
				case BoostType.Fireball:
					fireballBoostsBought += amount;
					break;
				case BoostType.BombRush:
					bombRushBoostsBought += amount;
					break;
				default:
					SBDebug.LogError("Invalid boost type", boostType.ToString());
					break;
				}
			}

			/// <summary>
			/// Adds one per call to the counter for that type.
			/// </summary>
			public void AddUsedBoost(BoostType boostType)
			{
				switch (boostType)
				{
				case BoostType.RemoveHinge:
					removeHingeBoostsUsed++;
					break;
				case BoostType.Fireball:
					fireballBoostsUsed++;
					break;
				case BoostType.BombRush:
					bombRushBoostsUsed++;
					break;
				default:
					SBDebug.LogError("Invalid boost type", boostType.ToString());
					break;
				}
			}
		}

		public class CoinsStatistics
		{
			public int coinsSpent;

			public void AddToTrackingParameters(Dictionary<string, object> dict)
			{
				dict["sp_coins"] = coinsSpent;
			}
		}

		public BoostStatistics boostStatistics = new BoostStatistics();

		public CoinsStatistics coinsStatistics = new CoinsStatistics();

		/// <summary>
		/// Both parts write into the same dictionary. Their keys do not overlap.
		/// </summary>
		public void AddToTrackingParameters(Dictionary<string, object> dict)
		{
			boostStatistics.AddToTrackingParameters(dict);
			coinsStatistics.AddToTrackingParameters(dict);
		}
	}
}
