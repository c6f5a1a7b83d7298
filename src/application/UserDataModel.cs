namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// Root of the player's saved state. Both parts stay null until the user data is loaded.
    /// </summary>
    public class UserDataModel
    {
        public UserProgress progress;
        public UserInventory inventory;

        public IUserInventoryReadonly GetInventory()
        {
            return inventory;
        }

        public void ModifyInventory(CoinsTransaction transaction)
        {
            transaction.Execute(inventory);
        }
    }
}
