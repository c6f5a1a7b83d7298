/*
 * The four directions, up, down, left or right, for spawning power-ups.
 */
namespace alsanor.spiritbubbles.gameplay
{
    public enum PowerUpSpawningDirection
    {
        Up,
        Down,
        Left,
        Right
    }
}
