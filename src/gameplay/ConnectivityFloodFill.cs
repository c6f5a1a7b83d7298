using System.Collections.Generic;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Finds the grid nodes connected to a start node, through grid adjacency and ropes alike.
    /// </summary>
    public class ConnectivityFloodFill
    {
        private readonly Stack<GridNodeData> _toVisit = new Stack<GridNodeData>();

        /// <summary>
        /// Adds the start node and every node connected to it to output.
        /// </summary>
        public void FillFrom(GridNodeData start, HashSet<GridNodeData> output)
        {
            _toVisit.Clear();
            if (output.Add(start))
            {
                _toVisit.Push(start);
            }
            while (_toVisit.Count > 0)
            {
                GridNodeData node = _toVisit.Pop();
                Visit(node.adjacentNodes, output);
                Visit(node.ropeConnectedNodes, output);
            }
        }

        private void Visit(List<GridNodeData> neighbors, HashSet<GridNodeData> output)
        {
            foreach (GridNodeData neighbor in neighbors)
            {
                if (output.Add(neighbor))
                {
                    _toVisit.Push(neighbor);
                }
            }
        }
    }
}
