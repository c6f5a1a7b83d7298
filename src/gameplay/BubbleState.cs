/*
 * Lifecycle stages of a bubble. Shot is 0 and so the default.
 */
namespace alsanor.spiritbubbles.gameplay
{
   public enum BubbleState
   {
      Shot,
      Grid,
      Falling,
      Destroyed
   }
}
