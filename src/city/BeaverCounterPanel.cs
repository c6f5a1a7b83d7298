using System;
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
        public void Configure(int collectedBuilders, int requiredBuilders, BuilderDescriptionConfigEntry builderDescription, IBuildersDependentConfig buildersDependentConfig)
        {
            throw new NotImplementedException("J14");
        }
    }
}
