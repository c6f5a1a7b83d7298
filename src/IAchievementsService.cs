/*
 * Unlocks an achievement by string ID, such as an AchievementID constant, and opens the
 * achievement UI.
 */
namespace alsanor.spiritbubbles
{
   public interface IAchievementsService
   {
      void Unlock (string id);
      void ShowAchievementUI ();
   }
}
