/*
 * Numbered steps of the hard-currency funnel. Explicit values keep each step's number if members
 * are reordered, and None 0 is the default.
 */
namespace alsanor.spiritbubbles
{
   public enum HardCurrencyFunnelStep
   {
      None = 0,
      Show = 1,
      Cancel = 2,
      CoinsButton = 3,
      ChooseProduct = 4,
      NotEnoughCoins = 5,
      Bought = 6,
      WatchVideo = 7
   }
}
