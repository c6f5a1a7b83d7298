using System;
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// The level's hex grid: the world position of each grid cell.
    /// </summary>
    public class HexGrid : MonoBehaviour
    {
        public Vector3 ToWorldPosition(IntVector2 cell)
        {
            throw new NotImplementedException("J21");
        }
    }
}
