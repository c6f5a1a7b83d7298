namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// One pack of the boost shop: an amount of one boost for a price in coins.
    /// </summary>
    [System.Serializable]
    public class BoostShopItemConfig
    {
        public string id;
        public int amount;
        public int price;
    }
}
