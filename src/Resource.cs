using System;

namespace alsanor.spiritbubbles
{
    /// <summary>
    /// An amount of one type of city resource.
    /// </summary>
    [Serializable]
    public class Resource
    {
        public enum Type
        {
            Common,
            Rare,
            Epic
        }

        public Type type;
        public int amount;

        public Resource()
        {
        }

        public Resource(Type type, int amount)
        {
            this.type = type;
            this.amount = amount;
        }
    }
}
