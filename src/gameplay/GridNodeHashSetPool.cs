using System.Collections.Generic;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Reuses node sets between flood fills. A despawned set is cleared before it is handed out
    /// again.
    /// </summary>
    public class GridNodeHashSetPool
    {
        private readonly Stack<HashSet<GridNodeData>> _available = new Stack<HashSet<GridNodeData>>();

        public HashSet<GridNodeData> Spawn()
        {
            return _available.Count > 0 ? _available.Pop() : new HashSet<GridNodeData>();
        }

        public void Despawn(HashSet<GridNodeData> set)
        {
            set.Clear();
            _available.Push(set);
        }
    }
}
