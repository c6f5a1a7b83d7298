/*
 * Config for a building that depends on builders: its node path, its builder locations and its
 * builder type.
 */
using System.Collections.Generic;

namespace alsanor.spiritbubbles.city.config
{
   public interface IBuildersDependentConfig
   {
      NodePath GetPath();
      List<BuilderLocation> GetBuilders();
      BuildingType GetBuilderType();
   }
}
