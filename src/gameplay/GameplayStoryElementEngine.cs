/*
 * Creates an empty named game object for each story element under this engine's transform and
 * places it with the element's configured transform. Each object is stored under the element's
 * data instance, so later switch calls can find it and turn it on or off.
 */
using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Places the level's story elements.
    /// </summary>
    public class GameplayStoryElementEngine : BaseEngine, IGameplayStoryElementEngine
    {
        private readonly Dictionary<GameplayStoryElementData, GameObject> _storyElements = new Dictionary<GameplayStoryElementData, GameObject>();

        public void CreateStoryElement(GameplayStoryElementData data, GameplayStoryElementConfig config)
        {
            GameObject storyElement = new GameObject(config.elementType);
            storyElement.transform.SetParent(transform, false);
            config.transform.ApplyTo(storyElement.transform);
            // Keyed on the data instance itself, so a repeat call for the same data replaces the
            // stored object.
            _storyElements[data] = storyElement;
            Debug.Log("Story element " + config.elementType + " placed at " + storyElement.transform.position);
        }

        public void SetStoryElementActive(GameplayStoryElementData data, bool isActive)
        {
            // CreateStoryElement must have run for this data first, or the dictionary lookup
            // throws.
            _storyElements[data].SetActive(isActive);
            Debug.Log("Story element " + data.elementType + (isActive ? " on" : " off"));
        }
    }
}
