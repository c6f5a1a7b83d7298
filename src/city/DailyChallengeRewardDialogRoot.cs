using System;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
    /// <summary>
    /// Shown when the last node of the daily challenge is cleared and its reward is given.
    /// </summary>
    public class DailyChallengeRewardDialogRoot : AnimatedModalSceneRoot
    {
        public override void OnPostConstruct()
        {
            throw new NotImplementedException("J17");
        }
    }
}
