/*
 * Fetches one user's 128 by 128 square profile picture from the Graph API and stores it as PNG
 * bytes in the image cache, under the key "fb" plus the user id. The returned coroutine ends when
 * the callback arrives, or at once when not logged in.
 */
using System.Collections;
using Facebook.Unity;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
	public class FacebookLoadProfilePictureCommand : BaseAsyncCommand
	{
		[Inject]
		public IFacebookService _facebookService { private get; set; }
		[Inject]
		public IImageCacheService _imageCacheService { private get; set; }

		private bool _isLoadingPicture;
		private string _userId;

		public UnityEngine.Coroutine ExecuteAsync(string userId)
		{
			_userId = userId;
			return _coroutineRunner.StartRoutine(Run());
		}

		private IEnumerator Run()
		{
			if(_facebookService.LoginState == LoginState.LoggedIn)
			{
				_isLoadingPicture = true;
				// The callback clears the flag set just before; the loop below polls that flag
				// once per frame.
				FB.API(string.Empty + _userId + "/picture?type=square&height=128&width=128", Facebook.Unity.HttpMethod.GET, OnLoadProfilePictureComplete);
			}
			else
			{
				SBDebug.LogWarning("Try to get facebook profile picture when not logged in", "LoginState = " + _facebookService.LoginState);
			}

			// When not logged in the flag was never set, so the loop exits immediately.
			while(_isLoadingPicture)
			{
				yield return null;
			}
		}

		private void OnLoadProfilePictureComplete(IGraphResult result)
		{
			_isLoadingPicture = false;
			// Without a texture, as after a failed request, nothing is cached.
			if(result.Texture != null)
			{
				string cacheKey = "fb" + _userId;

				_imageCacheService.AddImageData(cacheKey, result.Texture.EncodeToPNG());
			}
		}
	}
}
