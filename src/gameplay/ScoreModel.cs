namespace alsanor.spiritbubbles.gameplay
{
    public class ScoreModel
    {
        public int score;
    }
}
