/*
 * Holds paired lists that map original TextMesh Pro fonts and materials to charset-specific
 * replacements, kept as a ScriptableObject asset that FontsLocalizationService loads per charset.
 * Lookups run both ways: forward from an original to its replacement, and in reverse from a
 * replacement back to its original. The reverse lookup lets a label move straight from one
 * charset's assets to another's. Each lookup is a linear scan that returns the first matching
 * entry; when nothing matches it logs an error and returns null.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace alsanor.spiritbubbles
{
    public class FontsLocalizationConfig : ScriptableObject
    {
        [System.Serializable]
        public class FontReplacementEntry
        {
            public TMP_FontAsset original;
            public TMP_FontAsset replacement;
        }

        [System.Serializable]
        public class MaterialReplacementEntry
        {
            public Material original;
            public Material replacement;
        }

        public List<FontReplacementEntry> fontReplacements = new List<FontReplacementEntry>();
        public List<MaterialReplacementEntry> materialReplacements = new List<MaterialReplacementEntry>();

        public TMP_FontAsset FindReplacementForFont(TMP_FontAsset original)
        {
            // Comparison uses Unity's overloaded object equality; with duplicate originals the
            // earliest entry wins.
            var replacement = fontReplacements.Find(e => e.original == original);

            if (replacement != null)
            {
                return replacement.replacement;
            }
            else
            {
                SBDebug.LogError("Font replacement not found", $"For {original.name} in {name}");
                // The null makes FontsLocalizationService skip the label rather than assign a
                // missing font.
                return null;
            }
        }

        public TMP_FontAsset FindOriginalForFont(TMP_FontAsset replacement)
        {
            // Reverse lookup that maps a font already swapped in back to the original it replaced.
            var original = fontReplacements.Find(e => e.replacement == replacement);

            if (original != null)
            {
                return original.original;
            }
            else
            {
                SBDebug.LogError("Font original not found", $"For {replacement.name} in {name}");
                return null;
            }
        }

        public Material FindReplacementForMaterial(Material original)
        {
            var replacement = materialReplacements.Find(e => e.original == original);

            if (replacement != null)
            {
                return replacement.replacement;
            }
            else
            {
                SBDebug.LogError("Material replacement not found", $"For {original.name} in {name}");
                return null;
            }
        }

        public Material FindReplacementForMaterial(string originalMaterialName)
        {
            // Matches by asset name with ordinal comparison, for callers that only have a derived
            // material name rather than the asset itself.
            var replacement = materialReplacements.Find(e => string.Equals(e.original.name, originalMaterialName));

            if (replacement != null)
            {
                return replacement.replacement;
            }
            else
            {
                SBDebug.LogError("Material replacement not found", $"For {originalMaterialName} in {name}");
                return null;
            }
        }

        public Material FindOriginalForMaterial(Material replacement)
        {
            var original = materialReplacements.Find(e => e.replacement == replacement);

            if (original != null)
            {
                return original.original;
            }
            else
            {
                SBDebug.LogError("Material original not found", $"For {replacement.name} in {name}");
                return null;
            }
        }
    }
}
