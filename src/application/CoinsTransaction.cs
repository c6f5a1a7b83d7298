namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// A change of the coin balance by a signed amount.
    /// </summary>
    public class CoinsTransaction
    {
        private readonly int _delta;

        public CoinsTransaction(int delta)
        {
            _delta = delta;
        }

        public void Execute(UserInventory inventory)
        {
            inventory.coins += _delta;
        }
    }
}
