/*
 * Serializable config of a factory site, giving the builder system the path, builder locations and
 * building type that IBuildersDependentConfig asks for.
 */
using System;
using System.Collections.Generic;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.city.config;

namespace alsanor.spiritbubbles.city
{
    /// <summary>
    /// A factory site; the player picks one of resourceOptions when building it.
    /// </summary>
    [Serializable]
    public class FactoryNodeConfig : BaseCityNodeConfig, IBuildersDependentConfig
    {
        public string name;
        public List<Resource.Type> resourceOptions = new List<Resource.Type>();
        public List<BuilderLocation> builders = new List<BuilderLocation>();

        public NodePath GetPath()
        {
            return path;
        }

        public List<BuilderLocation> GetBuilders()
        {
            return builders;
        }

        public BuildingType GetBuilderType()
        {
            // Fixed, so every factory site reports Factory whatever resource it makes.
            return BuildingType.Factory;
        }
    }
}
