/*
 * Pairs a coin pack's product name with its shop icon.
 */
using UnityEngine;

namespace alsanor.spiritbubbles.application
{
    [System.Serializable]
    public class CoinsPackageDescription
    {
        public string productName;
        public Sprite icon;
    }
}
