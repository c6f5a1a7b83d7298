/*
 * Produces a LevelConfig in result, which callers read after the coroutine finishes. A tier
 * override can replace the level name. A name starting with JSON_PREFIX is decoded directly as
 * base64 JSON. Any other name is loaded through the current city content loader and then patched
 * with the shot count and objective goal overrides.
 */
using System;
using System.Collections;
using alsanor.spiritbubbles.foundation;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.gameplay.config;
using Alsanor.LitJSON;
using System.Text;

namespace alsanor.spiritbubbles.gameplay
{
    public class LoadLevelConfigCommand : BaseAsyncCommand
    {
        public const string JSON_PREFIX = "!!!JSON:";

        [Inject]
        public ContentService _contentService
        {
            private get;
            set;
        }

        /// <summary>
        /// Set only at the end of Run, so read it only after awaiting ExecuteAsync.
        /// </summary>
        public LevelConfig result;

        public UnityEngine.Coroutine ExecuteAsync(string levelName, LevelTierOverrides overrides)
        {
            return StartCoroutine(Run(levelName, overrides));
        }

        private IEnumerator Run(string levelName, LevelTierOverrides overrides)
        {
            if (overrides.levelName.isEnabled) {

                var levelNamePatchValue = overrides.levelName.value;
                string breadcrumbMessage = levelNamePatchValue;

                if(levelNamePatchValue.StartsWith(JSON_PREFIX)) {
                    breadcrumbMessage = "JSON encoded level";
                }

                SBDebug.AddBreadcrumb("Patching level " + levelName + " to " +breadcrumbMessage);
                levelName = levelNamePatchValue;
            }

            // Handling direct JSON encoded overrides
            if (levelName.StartsWith(JSON_PREFIX))
            {
                var encodedJson = levelName.Replace(JSON_PREFIX, string.Empty);
                // Undoes URL-safe base64 by mapping '-' and '_' back to '+' and '/' before
                // standard decoding; the bytes are then read as UTF-8 JSON.
                var decodedConfig = Convert.FromBase64String(encodedJson.Replace("-", "+").Replace("_", "/")); 
                var json = Encoding.UTF8.GetString(decodedConfig);
                result = JsonMapper.ToObject<LevelConfig>(json);
                // Returns before PatchOverrides, so a JSON-encoded config keeps its own shot count
                // and objective goal.
                yield break;
            }

            var loadOperation = _contentService.GetCurrentCityContentLoader().LoadLevelConfig(levelName);
            yield return loadOperation.Await();

            LevelConfig levelConfig = loadOperation.GetResult();

            PatchOverrides(levelConfig , overrides);
            result = levelConfig;
        }


        /// <summary>
        /// Only enabled overrides are copied; disabled ones leave the config value unchanged.
        /// </summary>
        public static void PatchOverrides(LevelConfig levelConfig, LevelTierOverrides overrides) {
            if (overrides.numberOfShots.isEnabled)
            {
                levelConfig.numberOfShots = overrides.numberOfShots.value;
            }

            if(overrides.objectiveGoal.isEnabled){
                levelConfig.objectiveGoal = overrides.objectiveGoal.value;
            }
        }
    }
}
