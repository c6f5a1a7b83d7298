/*
 * Holds the coins shop configuration and answers lookups by store product id: package entries, a
 * dollar price table, the shop display order and one extra item for extended lives. Lookups find a
 * package by comparing each entry's ProductId or productName, not by dictionary key. The extended
 * lives item is not among the entries, so the lookups check it first and answer from
 * extraShopConfig instead. A price is found by first turning the product id into a product name,
 * then looking that name up in the price table.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using alsanor.spiritbubbles.city;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.application
{
    [System.Serializable]
    public class CoinsShopConfig : IConfig
    {
        /// <summary>
        /// The dictionary keys are never used for lookup here; entries are matched on their
        /// ProductId or productName fields.
        /// </summary>
        public Dictionary<string, CoinsPackageConfigEntry> entries = new Dictionary<string, CoinsPackageConfigEntry>();
        /// <summary>
        /// Despite the name, GetUSDollarPrice looks this up by product name, the value returned by
        /// GetProductNameFromId.
        /// </summary>
        public Dictionary<string, float> productIdToUSDollar = new Dictionary<string, float>();
        /// <summary>
        /// Holds product names; GetAllProductIds emits product ids in this order.
        /// </summary>
        public List<string> displayOrder = new List<string>();
        public ExtraShopConfig extraShopConfig = new ExtraShopConfig();

        public string GetProductNameFromId(string productId)
        {                      
            // The extended lives item has no package entry, so its name comes from extraShopConfig
            // rather than from an entry.
            if (IsExtraShopItem(productId))
            {
                return extraShopConfig.extendedLivesProductName;
            }
            else
            {
                // Throws a UnityException for an id that is neither the extra item nor any entry's
                // ProductId.
                CoinsPackageConfigEntry entry = GetEntryForId(productId);
                return entry.productName;
            }
        }

        public CoinsPackageConfigEntry GetEntryForId(string productId)
        {
            if (IsExtraShopItem(productId))
            {
                // A fresh default entry, not a stored one, so its fields hold only their defaults.
                return new CoinsPackageConfigEntry();
            }
            else
            {
                // Linear scan; if two entries share a product id, the first one enumerated is
                // returned.
                foreach (KeyValuePair<string, CoinsPackageConfigEntry> entry in entries)
                {
                    if (entry.Value.ProductId == productId)
                    {
                        return entry.Value;
                    }
                }

                // GetProductNameFromId and GetUSDollarPrice also throw for unknown ids because
                // they reach this call.
                throw new UnityException("No entry for product id " + productId);
            }
        }

        public List<string> GetAllProductIds()
        {
            List<string> allProductIds = new List<string>();
            // For each name in displayOrder, every entry with that productName adds its id. Names
            // with no entry add nothing, a name listed twice adds its id twice, and entries
            // missing from displayOrder are left out.
            foreach (var displayKey in displayOrder)
            {
                foreach (var entry in entries)
                {
                    CoinsPackageConfigEntry packageEntry = entry.Value;
                    if (packageEntry.productName == displayKey)
                    {
                        allProductIds.Add(packageEntry.ProductId);
                    }
                }
            }

            // The extended lives id goes last, and only when the feature flag is on and a product
            // name is configured for it.
            if (FeatureFlagsContainer.Instance.purchaseExtendedLives)
            {
                //Certain districts might not have this product
                if (!string.IsNullOrEmpty(extraShopConfig.extendedLivesProductName))
                {
                    allProductIds.Add(extraShopConfig.ExtendedLivesProductId);
                }
            }

            return allProductIds;
        }

        public bool IsExtraShopItem(string productId)
        {
            return productId == this.extraShopConfig.ExtendedLivesProductId;
        }

        public string GetExtraShopProductId()
        {
            return this.extraShopConfig.ExtendedLivesProductId;
        }

        public float GetUSDollarPrice(string productId)
        {
            string productName = GetProductNameFromId(productId);
            // A missing price is logged and returns 0 instead of throwing.
            if (!productIdToUSDollar.ContainsKey(productName))
            {
                SBDebug.LogError("No dollar price found for key ", productName);
                return 0;
            }
            
            return productIdToUSDollar[productName];
        }
    }
}
