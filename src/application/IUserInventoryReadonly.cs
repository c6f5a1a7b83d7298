using alsanor.spiritbubbles.gameplay;
using Alsanor.Utils;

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
