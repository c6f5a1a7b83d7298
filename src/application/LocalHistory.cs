namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// The device's local history, loaded on first use and written by Save.
    /// </summary>
    public static class LocalHistory
    {
        private static LocalHistorySerialized _instance;

        public static LocalHistorySerialized Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = Load();
                }
                return _instance;
            }
        }

        public static void Save()
        {
            throw new System.NotImplementedException("J8");
        }

        private static LocalHistorySerialized Load()
        {
            throw new System.NotImplementedException("J8");
        }
    }
}
