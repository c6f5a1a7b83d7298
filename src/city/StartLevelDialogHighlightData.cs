/*
 * Says what the start-level dialog should highlight: a list of resource types, plus flags for
 * builders and the daily challenge. As a struct, a default value has a null resources list, so
 * readers should check it.
 */
using System.Collections.Generic;
using alsanor.spiritbubbles.gameplay;
using alsanor.spiritbubbles.gameplay.config;
using alsanor.spiritbubbles.application;


namespace alsanor.spiritbubbles.city
{
   public struct StartLevelDialogHighlightData
   {
      public List<Resource.Type> resources;
      public bool builders;
      public bool dailyChallenge;
   }
}
