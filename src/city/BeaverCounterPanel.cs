using TMPro;
using UnityEngine.UI;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.city.config;

namespace alsanor.spiritbubbles.city
{
    /// <summary>
    /// Shows how many of a building's builders are collected, as "x of y".
    /// </summary>
    public class BeaverCounterPanel : MonoBehaviour
    {
        public TextMeshProUGUI countLabel;
        public Image builderIcon;

        public void Configure(int collectedBuilders, int requiredBuilders, BuilderDescriptionConfigEntry builderDescription, IBuildersDependentConfig buildersDependentConfig)
        {
            countLabel.text = L.Format(LocaKeys.GENERAL_x_of_y_label, collectedBuilders, requiredBuilders);
            builderIcon.sprite = builderDescription == null ? null : builderDescription.icon;
        }
    }
}
