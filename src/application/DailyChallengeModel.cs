using System;
using System.Collections.Generic;
using alsanor.spiritbubbles.city;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// The current daily challenge. It is active while valid, not collected and before its
    /// refresh time (local clock).
    /// </summary>
    [Serializable]
    public class DailyChallengeModel
    {
        public string uuid;
        public int city;
        public int objective;
        public List<NodePath> remainingNodes = new List<NodePath>();
        public Reward reward;
        public bool collected;
        public bool valid;
        public DateTime refreshTime;
        public DateTime creationTime;
        public List<int> pastObjectives = new List<int>();

        public bool TimeUp()
        {
            return DateTime.Now >= refreshTime;
        }

        public bool IsActive()
        {
            return valid && !collected && !TimeUp();
        }
    }
}
