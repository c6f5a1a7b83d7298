/*
 * Configure turns each string into a copy of the item button placed under the content transform.
 * Each dismissal passes a UserAction, and its selectedItem is null when the close button was used.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// Debug list picker: one button per item. A tap dismisses with that item; closing dismisses
    /// with no item selected.
    /// </summary>
    public class GenericListRoot : ModalSceneRoot<GenericListRoot.UserAction>
    {
        public class UserAction
        {
            public string selectedItem;
        }

        public Button closeButton;
        public RectTransform content;
        public Button itemButtonPrefab;

        void Start()
        {
            // selectedItem stays null here, so callers can tell a close from a pick by checking
            // for null.
            closeButton.onClick.AddListener(() => Dismiss(new UserAction()));
        }

        public void Configure(List<string> items)
        {
            foreach (string item in items)
            {
                Button itemButton = Instantiate(itemButtonPrefab);
                // Passing false keeps the prefab's local layout values instead of its world
                // position.
                itemButton.transform.SetParent(content, false);
                itemButton.GetComponentInChildren<Text>().text = item;
                // The foreach variable is captured fresh on each pass, so each button reports its
                // own string.
                itemButton.onClick.AddListener(() => Dismiss(new UserAction { selectedItem = item }));
            }
            // The template is hidden only after the copies are made, so the copies stay active.
            // Calling Configure again adds more buttons after the existing ones.
            itemButtonPrefab.gameObject.SetActive(false);
        }
    }
}
