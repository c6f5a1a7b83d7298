/*
 * Loads the gameplay background scene for the current city, then gives the loaded scene's camera
 * and parallax coefficient to the level background engine. ExecuteAsync returns the coroutine so
 * callers can yield until the load and the binding are done. The requested id is used only if the
 * city lists it; otherwise the first listed background is used with an error log, and an empty
 * list throws. Builds with SPIRIT_BUBBLES_CI can override the choice by index.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;


namespace alsanor.spiritbubbles.gameplay
{
	public class LoadLevelBackgroundCommand : BaseAsyncCommand
	{
		public LoadLevelBackgroundCommand()
		{}


        #region Injects

        [Inject]
        public ILevelBackgroundEngine _levelBackgroundEngine { private get; set; }

        [Inject]
        public ContentService _contentService { private get; set; }


        #endregion


        #region Methods

        public Coroutine ExecuteAsync(string backgroundId)
		{
			return StartCoroutine(Run(backgroundId));
		}


		private IEnumerator Run(string backgroundId)
		{
            var cityContent = _contentService.GetCurrentCityContent();
            var contentLoader = _contentService.GetCurrentCityContentLoader();

            var backgroundIds = cityContent.GetGameplayBackgrounds();

            var backgroundIdToLoad = GetBackgroundIdToLoad(backgroundId, backgroundIds);
            // Waits for the scene load before looking up the BackgroundSceneRoot instance.
            yield return contentLoader.LoadCityScene(backgroundIdToLoad);

            var sceneRoot = SceneRoot.GetInstance<BackgroundSceneRoot>();
            _levelBackgroundEngine.BindCamera(sceneRoot.sceneCamera, sceneRoot.parallaxCoefficient);
		}


        /// <summary>
        /// Precedence: a listed requested id, then the first listed id, then an exception. A null,
        /// empty or unknown id with a two-item list returns item 0.
        /// </summary>
        private string GetBackgroundIdToLoad(string backgroundId, List<string> backgroundIds)
        {
            var backgroundIdToLoad = default(string);

            // Try to find background for currently selected objective
            if (!string.IsNullOrEmpty(backgroundId) && backgroundIds.Contains(backgroundId))
            {
                backgroundIdToLoad = backgroundId;
            }
            else if (0 < backgroundIds.Count)
            {
                // Background not found, picking first one from list to avoid highly confusing fallback message
                SBDebug.LogError("Failed to load level background!", "Fallback to background: " + backgroundIds[0]);
                backgroundIdToLoad = backgroundIds[0];
            }
            else
            {
                // We did not found any backgrounds in the list, so we cannot continue
                throw new UnityException("Failed to load level background! No backgrounds found.");
            }

            // Runs after the normal choice so a valid override index replaces it. Without
            // SPIRIT_BUBBLES_CI the call, including its arguments, is left out of the build.
            CI_GetOverrideBackground(backgroundIds, ref backgroundIdToLoad);

            return backgroundIdToLoad;
        }


        [Conditional("SPIRIT_BUBBLES_CI")]
        private void CI_GetOverrideBackground(List<string> backgroundIds, ref string backgroundIdToLoad)
        {
            var currentBackgroundOverride = DebugOptionsRoot.CurrentBackgroundsOverride;
            // Negative or too-large indexes leave the choice unchanged; override 1 with three
            // backgrounds picks the second.
            if (currentBackgroundOverride >= 0 && currentBackgroundOverride < backgroundIds.Count)
            {
                backgroundIdToLoad = backgroundIds[currentBackgroundOverride];
            }
        }

        #endregion
    }
}
