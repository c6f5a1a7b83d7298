/*
 * Builds a row of icon-and-amount elements at runtime for resources, coins and boosts. The two
 * resource update methods first destroy every element made so far and reset the type lookup, so
 * they start a new row. PrependCoins and UpdateWithBoosts only add to the current row, so they
 * come after a resource update. Only resource elements are registered for lookup by type.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.city
{
    /// <summary>
    /// A row of resource, coin and boost icons with their amounts, one child element each, named
    /// after what it shows. The resource updates replace the row; coins go first, boosts last.
    /// </summary>
    public class ResourceListPanel : MonoBehaviour
    {
        /// <summary>
        /// Every element this panel created, so Clear can destroy them all, coins and boosts
        /// included.
        /// </summary>
        private readonly List<GameObject> _elements = new List<GameObject>();
        /// <summary>
        /// Resource elements by type; if a type appears twice, the lookup keeps its last element
        /// while both stay in the row.
        /// </summary>
        private readonly Dictionary<Resource.Type, Transform> _resourceElements = new Dictionary<Resource.Type, Transform>();

        public void UpdateWithResourceTypes(List<Resource.Type> resourceTypes, IResourceDescriptionConfig resourceDescriptionConfig)
        {
            Clear();
            foreach (Resource.Type resourceType in resourceTypes)
            {
                // These elements have empty amount text and are never highlighted.
                _resourceElements[resourceType] = AddElement(resourceType.ToString(), ResourceIcon(resourceType, resourceDescriptionConfig), string.Empty, false);
            }
        }

        /// <summary>
        /// Null when no element shows that type.
        /// </summary>
        public Transform TransformForElementOfResourceType(Resource.Type resourceType)
        {
            Transform element;
            _resourceElements.TryGetValue(resourceType, out element);
            return element;
        }

        /// <summary>
        /// The types in highlightedTypes are marked, e.g. as missing; the list may be null.
        /// </summary>
        public void UpdateWithResources(ResourceCollection resources, IResourceDescriptionConfig resourceDescriptionConfig, bool showZeroAmounts, List<Resource.Type> highlightedTypes)
        {
            Clear();
            foreach (Resource resource in resources)
            {
                // With showZeroAmounts false, an amount of 0 gets no element and cannot be found
                // by type.
                if (resource.amount != 0 || showZeroAmounts)
                {
                    bool isHighlighted = highlightedTypes != null && highlightedTypes.Contains(resource.type);
                    _resourceElements[resource.type] = AddElement(resource.type.ToString(), ResourceIcon(resource.type, resourceDescriptionConfig), L.FormatNumber(resource.amount), isHighlighted);
                }
            }
        }

        public void PrependCoins(int coins, ICoinsShopDescriptionsConfig coinsShopDescriptionsConfig, bool isMissing)
        {
            // SetSiblingIndex(0) moves the coins element to the front even though it is created
            // last.
            AddElement("Coins", coinsShopDescriptionsConfig.GetIcon(), L.FormatNumber(coins), isMissing).SetSiblingIndex(0);
        }

        public void UpdateWithBoosts(List<Boost> boosts, IBoostDescriptionConfig boostDescriptionConfig)
        {
            foreach (Boost boost in boosts)
            {
                BoostDescriptionConfigEntry description = boostDescriptionConfig.GetDescriptionForType(boost.boostType);
                // A boost with no description gets an element with no sprite; boost elements are
                // not in the type lookup.
                AddElement(boost.boostType.ToString(), description == null ? null : description.icon, L.FormatNumber(boost.amount), false);
            }
        }

        private static Sprite ResourceIcon(Resource.Type resourceType, IResourceDescriptionConfig resourceDescriptionConfig)
        {
            ResourceDescriptionConfigEntry description = resourceDescriptionConfig.GetDescriptionForType(resourceType);
            return description == null ? null : description.icon;
        }

        private Transform AddElement(string elementName, Sprite icon, string amount, bool isHighlighted)
        {
            GameObject element = new GameObject(elementName, typeof(RectTransform));
            element.transform.SetParent(transform, false);
            element.AddComponent<Image>().sprite = icon;
            // The highlight behaviour gets a particle system added to the element itself.
            element.AddComponent<CityStartLevelItemHighlightBehaviour>().flashParticleSystem = element.AddComponent<ParticleSystem>();
            GameObject amountObject = new GameObject("amount", typeof(RectTransform));
            amountObject.transform.SetParent(element.transform, false);
            TextMeshProUGUI amountLabel = amountObject.AddComponent<TextMeshProUGUI>();
            amountLabel.text = amount;
            // Highlighted amounts are red and all others white.
            amountLabel.color = isHighlighted ? Color.red : Color.white;
            _elements.Add(element);
            return element.transform;
        }

        private void Clear()
        {
            foreach (GameObject element in _elements)
            {
                // Unity defers Destroy to the end of the frame, so the old elements still exist
                // for the rest of this frame while the new ones are added.
                Destroy(element);
            }
            _elements.Clear();
            _resourceElements.Clear();
        }
    }
}
