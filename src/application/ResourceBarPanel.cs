/*
 * Creates one TextMeshPro label for each resource type, plus one for coins, under its own
 * transform and fills them from the two getters passed to Setup. Update rewrites the labels each
 * frame unless frozen. CountUp runs alongside and subtracts the part of each arriving amount not
 * yet shown, so the labels climb to the held total over the duration. _countUpProgress is the
 * state shared by CountUp and every label write.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// The resource bar's panel: a label per resource type and one for coins ("Common", "Coins"
    /// ...), kept current every frame unless frozen; a count-up shows the last amounts arriving.
    /// Also located by the tutorials that point at it.
    /// </summary>
    public class ResourceBarPanel : MonoBehaviour
    {
        private const string COINS = "Coins";

        private readonly Dictionary<string, TextMeshProUGUI> _labels = new Dictionary<string, TextMeshProUGUI>();
        private readonly Dictionary<string, int> _countingUp = new Dictionary<string, int>();
        private Func<ResourceCollection> _getResources;
        private Func<int> _getCoins;
        private bool _isFrozen;
        /// <summary>
        /// At 1 the lerp in SetLabel yields 0, so nothing is held back outside a count-up.
        /// </summary>
        private float _countUpProgress = 1f;

        public void Setup(Func<ResourceCollection> getResources, Func<int> getCoins)
        {
            _getResources = getResources;
            _getCoins = getCoins;
            foreach (Resource.Type resourceType in Enum.GetValues(typeof(Resource.Type)))
            {
                AddLabel(resourceType.ToString());
            }
            AddLabel(COINS);
            // Filling the labels at once means they show amounts before the first Update.
            UpdateLabels();
        }

        public void SetFrozen(bool isFrozen)
        {
            _isFrozen = isFrozen;
        }

        /// <summary>
        /// The amounts are already held; the labels go from the amounts before them up to now.
        /// </summary>
        public IEnumerator CountUp(int coins, ResourceCollection resources, float duration)
        {
            _countingUp.Clear();
            // Coins go under the same key as their label, so SetLabel can match arriving amounts
            // by key.
            _countingUp[COINS] = coins;
            foreach (Resource resource in resources.GetResources())
            {
                _countingUp[resource.type.ToString()] = resource.amount;
            }
            // Progress rises by unscaled frame time over the duration: with a duration of 1 and
            // frames of 0.25 s it reads 0, 0.25, 0.5 and 0.75. A zero duration makes the step
            // infinite, so the loop ends after the first frame.
            for (_countUpProgress = 0f; _countUpProgress < 1f; _countUpProgress += Time.unscaledDeltaTime / duration)
            {
                UpdateLabels();
                yield return null;
            }
            _countUpProgress = 1f;
            _countingUp.Clear();
            UpdateLabels();
        }

        private void Update()
        {
            if (!_isFrozen && _getResources != null)
            {
                UpdateLabels();
            }
        }

        private void UpdateLabels()
        {
            ResourceCollection resources = _getResources();
            foreach (Resource.Type resourceType in Enum.GetValues(typeof(Resource.Type)))
            {
                SetLabel(resourceType.ToString(), resources.GetAmountOfType(resourceType));
            }
            SetLabel(COINS, _getCoins());
        }

        private void SetLabel(string key, int amount)
        {
            int arriving;
            if (_countingUp.TryGetValue(key, out arriving))
            {
                // Holds back the part not yet arrived: with 50 held, 20 arriving and progress
                // 0.25, the lerp gives 15, so the label shows 35.
                amount -= Mathf.RoundToInt(Mathf.Lerp(arriving, 0f, _countUpProgress));
            }
            _labels[key].text = L.FormatNumber(amount);
        }

        private void AddLabel(string key)
        {
            GameObject labelObject = new GameObject(key, typeof(RectTransform));
            labelObject.transform.SetParent(transform, false);
            TextMeshProUGUI label = labelObject.AddComponent<TextMeshProUGUI>();
            label.raycastTarget = false;
            _labels[key] = label;
        }
    }
}
