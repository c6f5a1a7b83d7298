/*
 * Lookup interfaces that map a boost, building, character or resource type to its description
 * entry, and a coins-shop lookup by product name. Factory and resource descriptions are both keyed
 * by Resource.Type but are separate configs.
 */
using System.Collections.Generic;
using alsanor.spiritbubbles.gameplay;
using alsanor.spiritbubbles.city;

namespace alsanor.spiritbubbles.application
{
   public interface IBoostDescriptionConfig
   {
      BoostDescriptionConfigEntry GetDescriptionForType(BoostType boostType);
   }

   public interface IBuilderDescriptionsConfig
   {
      BuilderDescriptionConfigEntry GetDescriptionForType(BuildingType type);
   }

   public interface ICharacterDescriptionsConfig
   {
      CharacterDescriptionsConfigEntry GetDescriptionForType(CharacterType type);
   }

   /// <summary>
   /// Daily challenge items are looked up by int index rather than by a type key, with a count and
   /// random picks alongside.
   /// </summary>
   public interface IDailyChallengeItemDescriptionsConfig
   {
      DailyChallengeItemDescription GetDescriptionByIndex(int index);

      int GetNumberOfItems();

      int GetRandomIndex();
      
      /// <summary>
      /// Takes a list of indices to leave out of the random pick; the other overload draws over
      /// every item.
      /// </summary>
      int GetRandomIndex(List<int> exclude);
   }

   public interface IFactoryDescriptionConfig
   {
      FactoryDescriptionConfigEntry GetDescriptionForType(Resource.Type type);
   }

   public interface ICoinsShopDescriptionsConfig
   {
      /// <summary>
      /// GetIcon takes no key and gives one sprite for the whole shop, while descriptions are keyed
      /// by product name.
      /// </summary>
      UnityEngine.Sprite GetIcon();

      CoinsPackageDescription GetDescriptionForProductName(string productName);
   }

   public interface IResourceDescriptionConfig
   {
      ResourceDescriptionConfigEntry GetDescriptionForType(Resource.Type type);
   }
}
