using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles
{
    /// <summary>
    /// Shows the highlight overlay configured with the given data and ends when the player has
    /// tapped it away.
    /// </summary>
    public class HighlightScreenRectCommand : BaseAsyncCommand
    {
        [Inject]
        public CommandFactory _commandFactory { private get; set; }

        public Coroutine ExecuteAsync(HighlightAreaRoot.Data data)
        {
            return _commandFactory.Get<ShowNonModalTutorialSceneCommand<HighlightAreaRoot>>().ExecuteAsync(root => root.Configure(data));
        }
    }
}
