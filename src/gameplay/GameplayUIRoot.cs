using System;
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Root of the gameplay UI scene: objective, gathered resources, boost and pause buttons.
    /// </summary>
    public class GameplayUIRoot : SceneRoot
    {
        public Camera uiCamera;

        public RectTransform GetBoostButtonRectTransform(BoostType boostType)
        {
            throw new NotImplementedException("J29");
        }
    }
}
