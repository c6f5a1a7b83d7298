using System;
using System.Collections.Generic;
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Draws the aiming trajectory in a colour.
    /// </summary>
    public class AimingLineBehaviour : MonoBehaviour
    {
        public void Show(List<Vector3> trajectory, Color color)
        {
            throw new NotImplementedException("J22");
        }

        /// <summary>
        /// Shows the trajectory briefly, as after a shot, then hides it.
        /// </summary>
        public void ShowAndHide(List<Vector3> trajectory, Color color)
        {
            throw new NotImplementedException("J22");
        }

        public void Hide()
        {
            throw new NotImplementedException("J22");
        }
    }
}
