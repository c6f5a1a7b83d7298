/*
 * Finds the level node whose tier config lists the tutorial that introduces a given boost. It
 * scans level nodes, then their tiers, then their tutorials, in config order, and returns the
 * first match. Only three tutorial and boost pairs are mapped. If nothing matches, it logs a
 * warning and returns a default NodePath.
 */
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.city.config;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.city
{
    public class GetBoostUnlockLevelCommand : BaseCommand
    {
        [Inject] public CityModel _cityModel  { private get; set; }

        public GetBoostUnlockLevelCommand()
        {
        }

        public NodePath Execute(BoostType boost)
        {
            foreach (LevelNodeConfig levelNodeConfig in _cityModel.cityConfig.levelNodes)
            {
                foreach (LevelTierConfig levelTierConfig in levelNodeConfig.tiers)
                {
                    foreach (TutorialName tutorial in levelTierConfig.tutorials)
                    {
                        if (BoostMatchesTutorial(boost, tutorial))
                        {
                            // Returns on the first match, so an earlier node in config order wins
                            // over a later one listing the same tutorial.
                            return levelNodeConfig.path;
                        }
                    }
                }
            }

            SBDebug.LogWarning("No unlock level found for boost: " + boost);
            // Reached when no tier lists a matching tutorial, including when the config has no
            // level nodes.
            NodePath unlockNodePath = new NodePath();
            return unlockNodePath;
        }

        private bool BoostMatchesTutorial(BoostType boost, TutorialName tutorial)
        {
            switch (tutorial)
            {
                case TutorialName.PopupRemoveHingeBoost:
                    return boost == BoostType.RemoveHinge;
                case TutorialName.PopupFireballBoost:
                    return boost == BoostType.Fireball;
                case TutorialName.PopupBombRushBoost:
                    return boost == BoostType.BombRush;
            }

            // Any other tutorial matches no boost.
            return false;
        }
    }
}
