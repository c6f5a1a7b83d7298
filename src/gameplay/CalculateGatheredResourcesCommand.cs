/*
 * Converts the bubble counts per color group into resource amounts, using the current level's
 * reward mappings, one resource per mapping.
 */
using alsanor.spiritbubbles.city;
using alsanor.spiritbubbles.city.config;
using alsanor.spiritbubbles.gameplay.config;
using UnityEngine;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.gameplay
{
	public class CalculateGatheredResourcesCommand : BaseNoAllocCommand
	{
		[Inject]
		public GatheredResourcesModel _gatheredResourcesModel { private get; set; }

		[Inject]
		public LevelModel _levelModel { private get; set; }

		public ResourceCollection Execute()
		{
			ResourceRewards resourceRewards = _levelModel.gameplayParameters.resourceRewards;

			ResourceCollection resources = new ResourceCollection();

			foreach(ResourceColorGroupMapping resourceMapping in resourceRewards.mappings)
			{
				int collectedBubbles = _gatheredResourcesModel.GetCollectedBubbles(resourceMapping.colorGroup);
				// Rounds up, so any nonzero share yields at least one: 0.3 per bubble times 7
				// bubbles is 2.1, giving 3; zero bubbles gives 0.
				int resourceAmount = Mathf.CeilToInt(resourceMapping.resourcesPerDroppedBubble * collectedBubbles);
				
				resources.AddResource(new Resource(resourceMapping.resourceType, resourceAmount));
			}

			return resources;
		}
	}
}
