/*
 * Bubble colors with implicit values. Blue is 0, so a zero-initialized color reads as Blue.
 */
namespace alsanor.spiritbubbles.gameplay
{
   public enum BubbleColor
   {
      Blue,
      Green,
      Orange,
      Pink,
      Purple,
      Red,
      Yellow
   }
}
