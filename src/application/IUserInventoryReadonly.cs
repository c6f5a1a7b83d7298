/*
 * Read-only inventory: coins, boost counts by type, and the lives and daily challenge models.
 */
using alsanor.spiritbubbles.gameplay;

namespace alsanor.spiritbubbles.application
{
   public interface IUserInventoryReadonly
   {
      int GetCoins();

      ILivesModelReadonly GetLivesModel();

      DailyChallengeModel GetDailyChallengeModel();

      int GetBoostAmount(BoostType boostType);
   }
}
