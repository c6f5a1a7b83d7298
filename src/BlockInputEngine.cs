using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace alsanor.spiritbubbles
{
    /// <summary>
    /// Counts input locks by token. While any engine holds a lock, the event system takes no input
    /// and touch-driven components hold still.
    /// </summary>
    public class BlockInputEngine : MonoBehaviour, IBlockInputEngine
    {
        private static readonly List<BlockInputEngine> _engines = new List<BlockInputEngine>();

        private readonly List<BlockInputToken> _tokens = new List<BlockInputToken>();

        public static bool IsAnyBlockInputEngineLocked()
        {
            foreach (BlockInputEngine engine in _engines)
            {
                if (engine._tokens.Count > 0)
                {
                    return true;
                }
            }
            return false;
        }

        public BlockInputToken LockInput(string cause)
        {
            BlockInputToken token = new BlockInputToken(cause);
            _tokens.Add(token);
            UpdateEventSystem();
            return token;
        }

        public void UnlockInput(BlockInputToken token)
        {
            if (!_tokens.Remove(token))
            {
                SBDebug.LogWarning("Unlocking input that is not locked here", token == null ? null : token.cause);
            }
            UpdateEventSystem();
        }

        private void OnEnable()
        {
            _engines.Add(this);
        }

        private void OnDisable()
        {
            _engines.Remove(this);
            UpdateEventSystem();
        }

        /// <summary>
        /// A disabled event system is no longer current, so the one locked here is kept to be
        /// enabled again.
        /// </summary>
        private static EventSystem _eventSystem;

        private static void UpdateEventSystem()
        {
            if (EventSystem.current != null)
            {
                _eventSystem = EventSystem.current;
            }
            if (_eventSystem != null)
            {
                _eventSystem.enabled = !IsAnyBlockInputEngineLocked();
            }
        }
    }
}
