/*
 * Moves the city view to a level node over the given duration, returning the city engine's
 * coroutine so callers can wait on it.
 */
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
    public class FocusOnLevelNodeCommand : BaseCommand
    {
        [Inject]
        public ICityEngine _cityEngine { private get; set; }

        public Coroutine ExecuteAsync(NodePath nodePath, float duration)
        {
            return _cityEngine.FocusOnLevelNode(nodePath, duration);
        }
    }
}
