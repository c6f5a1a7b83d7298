/*
 * City transaction that adds one resource, given at construction, to the city progress's gathered
 * resources when the city model runs it.
 */
using System.Collections.Generic;
using alsanor.spiritbubbles.city;
using alsanor.spiritbubbles.city.config;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.gameplay
{
	public class AwardGatheredResourcesTransaction : BaseCityTransaction
	{
		private Resource _resource;

		public AwardGatheredResourcesTransaction(Resource resource)
		{
			_resource = resource;
		}
		
		public override void Execute(CityConfig cityConfig, CityProgress cityProgress, Dictionary<string, object> trackingData)
		{
			cityProgress.gatheredResources.AddResource(_resource);
		}
	}
}
