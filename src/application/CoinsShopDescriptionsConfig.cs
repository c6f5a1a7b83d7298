using System.Collections.Generic;
using UnityEngine;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// The coin icon of the shop and one description per coin pack, looked up by product name.
    /// </summary>
    public class CoinsShopDescriptionsConfig : ScriptableObject, ICoinsShopDescriptionsConfig
    {
        public Sprite icon;
        public List<CoinsPackageDescription> packages = new List<CoinsPackageDescription>();

        public Sprite GetIcon()
        {
            return icon;
        }

        public CoinsPackageDescription GetDescriptionForProductName(string productName)
        {
            return packages.Find(package => package.productName == productName);
        }
    }
}
