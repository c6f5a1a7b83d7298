namespace alsanor.spiritbubbles.gameplay
{
    public class ScoreModel
    {
        public int score;

        /// <summary>
        /// Explosions in a row since the last shot that exploded nothing.
        /// </summary>
        public int combo;
    }
}
