namespace alsanor.spiritbubbles.gameplay
{
    public class LevelScrollModel
    {
        public LevelScrollState state;

        /// <summary>
        /// Elements whose spawn y is at or below this are taken out of physics culling.
        /// </summary>
        public float currentCullingTopY = float.MinValue;
    }
}
