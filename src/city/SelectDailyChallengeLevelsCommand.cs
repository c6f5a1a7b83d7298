/*
 * Picks the levels for a new daily challenge from the city model, preferring played, unmastered
 * levels.
 */
using System.Collections.Generic;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.city.config;
using UnityEngine;

namespace alsanor.spiritbubbles.city {
  public class SelectDailyChallengeLevelsCommand : BaseCommand {
    [Inject] public CityModel _cityModel { private get; set; }

    public virtual List<NodePath> Execute(int requestedNumberOfNodes) {
      LevelFilter levelFilter = new LevelFilter(_cityModel);
      // Each Or() begins another shuffled group with looser filters: no uncollected beaver, then
      // any unmastered, then any played, then any unlocked.
      List<LevelNodeConfig> levelNodes = levelFilter
          .IsUnlocked().Played().NotMastered().HasNoUncollectedBeaver().Shuffle().Or()
          .IsUnlocked().Played().NotMastered().Shuffle().Or()
          .IsUnlocked().Played().Shuffle().Or()
          .IsUnlocked().Shuffle()
          .ToList();

      // Takes at most the requested count, so 3 matching levels for 5 requested yields 3.
      return levelNodes.GetRange(0, Mathf.Min(levelNodes.Count, requestedNumberOfNodes)).ConvertAll((levelNodeConfig) => {
        return levelNodeConfig.path;
      });
    }
  }
}
