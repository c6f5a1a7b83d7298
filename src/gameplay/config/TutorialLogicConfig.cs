/*
 * Serializable logic record: an id and a TutorialName, None by default.
 */
using System;

namespace alsanor.spiritbubbles.gameplay.config
{
    [Serializable]
    public class TutorialLogicConfig
    {
        public int id;
        public TutorialName tutorialName;
    }
}
