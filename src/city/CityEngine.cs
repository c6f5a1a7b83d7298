using System;
using System.Collections.Generic;
using Alsanor.Signals;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
    /// <summary>
    /// The city map in the City scene: its visuals, camera and node taps.
    /// </summary>
    public class CityEngine : MonoBehaviour, ICityEngine
    {
        private readonly Signal<NodePath> _levelSelectedSignal = new Signal<NodePath>();
        private readonly Signal<NodePath, BuildingSelectionType> _buildingSelectedSignal = new Signal<NodePath, BuildingSelectionType>();

        public Signal<NodePath> LevelSelectedSignal
        {
            get { return _levelSelectedSignal; }
        }

        public Signal<NodePath, BuildingSelectionType> BuildingSelectedSignal
        {
            get { return _buildingSelectedSignal; }
        }

        public void LoadVisuals(CityModel cityModel)
        {
            throw new NotImplementedException("J10");
        }

        public void UpdateCity(CityModel cityModel)
        {
            throw new NotImplementedException("J10");
        }

        public void AddBackground(CityBackgroundRoot backgroundRoot, IResourceDescriptionConfig resourceDescriptionConfig)
        {
            throw new NotImplementedException("J10");
        }

        public void SetPinchZoomEnabled(bool isEnabled)
        {
            throw new NotImplementedException("J10");
        }

        public Coroutine FocusOnLevelNode(NodePath nodePath, float duration)
        {
            throw new NotImplementedException("J10");
        }

        public Coroutine FocusOnBuildingNode(NodePath nodePath, float duration)
        {
            throw new NotImplementedException("J10");
        }

        public Coroutine FocusOnSeriesOfLevelNodes(List<NodePath> nodePaths, float timePer)
        {
            throw new NotImplementedException("J10");
        }

        public Rect ScreenRectOfLevelNode(NodePath nodePath)
        {
            throw new NotImplementedException("J10");
        }

        public Rect ScreenRectOfBuildingNode(NodePath nodePath)
        {
            throw new NotImplementedException("J10");
        }

        public void SetLevelLock(NodePath nodePath, bool locked, bool isCurrent)
        {
            throw new NotImplementedException("J10");
        }

        public void ShowInfoLabel(string text, float duration, NodePath buildingPath)
        {
            throw new NotImplementedException("J12");
        }

        public void UpdateFactorySprite(NodePath nodePath, Resource.Type resourceType)
        {
            throw new NotImplementedException("J12");
        }

        public Coroutine PlayBuildingConstructionAnimation(NodePath nodePath)
        {
            throw new NotImplementedException("J13");
        }

        public void PrepNodeForReveal(NodePath nodePath)
        {
            throw new NotImplementedException("J10");
        }

        public Coroutine PlayRevealNodeAnimation(NodePath nodePath)
        {
            throw new NotImplementedException("J10");
        }
    }
}
