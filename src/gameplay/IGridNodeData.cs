namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Content of a grid node: a bubble, iron bubble, sticky bubble or objective collectible. Each
    /// owns the GridNodeData that points back to it.
    /// </summary>
    public interface IGridNodeData
    {
        GridNodeData GridNodeData { get; }
    }
}
