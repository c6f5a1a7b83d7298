using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// Shows a rewarded video ad and grants its reward. Result is set when the coroutine ends.
    /// </summary>
    public class ShowVideoAdCommand : BaseAsyncCommand
    {
        public enum ShowResult
        {
            Success,
            Failure
        }

        public ShowResult Result { get; private set; }

        public Coroutine ExecuteAsync(string trigger, bool inGameplay)
        {
            throw new System.NotImplementedException("J34");
        }
    }
}
