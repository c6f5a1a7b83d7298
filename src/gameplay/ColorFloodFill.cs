using System.Collections.Generic;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Finds the bubbles of the start bubble's colour that are joined to it through adjacent
    /// bubbles of that colour.
    /// </summary>
    public class ColorFloodFill
    {
        private readonly Stack<GridNodeData> _toVisit = new Stack<GridNodeData>();

        /// <summary>
        /// Adds the start node and every same-colour bubble node reached from it to output. A start
        /// node without a bubble adds only itself.
        /// </summary>
        public void FillFrom(GridNodeData start, HashSet<GridNodeData> output)
        {
            _toVisit.Clear();
            if (output.Add(start) && start.BubbleData != null)
            {
                _toVisit.Push(start);
            }
            while (_toVisit.Count > 0)
            {
                GridNodeData node = _toVisit.Pop();
                foreach (GridNodeData neighbor in node.adjacentNodes)
                {
                    if (neighbor.BubbleData != null && neighbor.BubbleData.color == start.BubbleData.color && output.Add(neighbor))
                    {
                        _toVisit.Push(neighbor);
                    }
                }
            }
        }
    }
}
