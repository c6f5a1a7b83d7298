/*
 * City map view. ICityEngine loads visuals from a CityModel and updates them, moves the camera to
 * level or building nodes, and locks levels. It also shows labels and plays construction and
 * reveal animations. IBuildingSpriteHelper picks a node's sprite from the model. Selections come
 * out through LevelSelectedSignal, and through BuildingSelectedSignal, which also says whether the
 * building or its upgrade button was chosen. Nodes are addressed by NodePath throughout.
 */
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;
using Alsanor.Signals;
using UnityEngine;

namespace alsanor.spiritbubbles.city
{
   public interface IBuildingSpriteHelper
   {
      Sprite GetSprite(NodePath nodePath, CityModel cityModel);
   }
   
   public interface ICityEngine : IBaseEngine
   {
      Signal<NodePath> LevelSelectedSignal { get; }
      Signal<NodePath,BuildingSelectionType> BuildingSelectedSignal { get; }
        
      void LoadVisuals(CityModel cityModel);
      void UpdateCity(CityModel cityModel);

      void AddBackground(CityBackgroundRoot backgroundRoot,
         IResourceDescriptionConfig resourceDescriptionConfig);

      void SetPinchZoomEnabled(bool isEnabled);
      
      /// <summary>
      /// Focus calls return Coroutines, so a caller can wait until the camera has moved over the
      /// given duration.
      /// </summary>
      Coroutine FocusOnLevelNode(NodePath nodePath, float duration);
      Coroutine FocusOnBuildingNode(NodePath nodePath, float duration);
      Coroutine FocusOnSeriesOfLevelNodes(System.Collections.Generic.List<NodePath> nodePaths, float timePer);
      
      /// <summary>
      /// Gives a node's area in screen space, for placing UI over it.
      /// </summary>
      Rect ScreenRectOfLevelNode(NodePath nodePath);
      Rect ScreenRectOfBuildingNode(NodePath nodePath);
      
      /// <summary>
      /// isCurrent is passed along with locked, so the current level can be marked in the same
      /// call.
      /// </summary>
      void SetLevelLock(NodePath nodePath, bool locked, bool isCurrent);
      void ShowInfoLabel(string text, float duration, NodePath buildingPath);

      void UpdateFactorySprite(NodePath nodePath, Resource.Type resourceType);

      Coroutine PlayBuildingConstructionAnimation(NodePath nodePath);
      
      /// <summary>
      /// PrepNodeForReveal is named to go before PlayRevealNodeAnimation on the same node.
      /// </summary>
      void PrepNodeForReveal(NodePath nodePath);
      Coroutine PlayRevealNodeAnimation(NodePath nodePath);

   }
}
