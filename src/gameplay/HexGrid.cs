using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// The level's hex grid: the world position of each grid cell. Cells are one unit apart in a
    /// row; odd rows are shifted half a cell to the right, and rows are sqrt(3)/2 apart, growing
    /// upward from the grid origin.
    /// </summary>
    public class HexGrid : MonoBehaviour
    {
        public const float CELL_SIZE = 1f;
        public static readonly float ROW_HEIGHT = CELL_SIZE * Mathf.Sqrt(3f) / 2f;
        public static readonly Vector3 ORIGIN = new Vector3(-4.5f, 8f, 0f);

        public Vector3 ToWorldPosition(IntVector2 cell)
        {
            float x = (cell.x + (cell.y % 2 != 0 ? 0.5f : 0f)) * CELL_SIZE;
            return new Vector3(ORIGIN.x + x, RowToWorldY(cell.y), ORIGIN.z);
        }

        public static float RowToWorldY(int row)
        {
            return ORIGIN.y + row * ROW_HEIGHT;
        }
    }
}
