/*
 * Shows one feature flag's override as two toggles, "force enabled" and "force disabled", and
 * stores changes through DebugOptions under the flag key. With both toggles off, the override is
 * FollowRemote.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace alsanor.spiritbubbles.application
{
    public class DebugOptionsFeatureFlagsToggle : MonoBehaviour
    {
        public Toggle toggleForceEnabled;
        public Toggle toggleForceDisabled;
        public Text label;

        public void SetupWithFlagKey(string key)
        {
            label.text = key;
            // Both states come from the stored override. FollowRemote leaves both toggles off, and
            // only the matching toggle starts on for the other two values.
            toggleForceEnabled.isOn = DebugOptions.GetFeatureFlagOverride(key) == FeatureFlagOverrideValue.ForceEnabled;
            toggleForceDisabled.isOn = DebugOptions.GetFeatureFlagOverride(key) == FeatureFlagOverrideValue.ForceDisabled;

            // Turning this toggle off gives FollowRemote, unless the disabled toggle is still on.
            // Example: disabled is on and enabled is switched off, so the override becomes
            // ForceDisabled.
            toggleForceEnabled.onValueChanged.AddListener(delegate(bool val)
            {
                FeatureFlagOverrideValue newSetting = val == false ?
                                                        FeatureFlagOverrideValue.FollowRemote :
                                                        FeatureFlagOverrideValue.ForceEnabled;

                // The other toggle being on takes priority over the value just computed.
                if (toggleForceDisabled.isOn)
                {
                    newSetting = FeatureFlagOverrideValue.ForceDisabled;
                }

                DebugOptions.SetFeatureFlagOverride(key, newSetting);
            });

            // Mirrors the enabled listener: off gives FollowRemote, and an enabled toggle that is
            // still on turns the result into ForceEnabled.
            toggleForceDisabled.onValueChanged.AddListener(delegate (bool val)
            {
                FeatureFlagOverrideValue newSetting = val == false ?
                                        FeatureFlagOverrideValue.FollowRemote :
                                        FeatureFlagOverrideValue.ForceDisabled;

                if (toggleForceEnabled.isOn)
                {
                    newSetting = FeatureFlagOverrideValue.ForceEnabled;
                }

                DebugOptions.SetFeatureFlagOverride(key, newSetting);
            });
        }
    }
}
