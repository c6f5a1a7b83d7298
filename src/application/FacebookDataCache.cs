/*
 * Persists the Facebook model as JSON in a file named facebook_data under Unity's temporary cache
 * path, tagged with a format version. Saving converts the model into the nested CachedData shape,
 * storing each friend's progress as a serialized string. Loading reads the file back only if the
 * stored version matches, then applies it to the model. Storage and read errors are logged rather
 * than thrown, and a missing file or version mismatch leaves the model untouched.
 */
using System.Collections.Generic;
using Alsanor.LitJSON;
using Alsanor.Services.Core.Data;
using Alsanor.Services.Core.Storage;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
	/// <summary>
	/// Used to cache Facebook user data on the device, so if the player is offline,
	/// she still sees her Facebook info (becuase user API requests may fail if that's the case).
	/// <remarks>
	/// Usage:
	/// - Call load when logging in
	/// - Call save after retrieving data from fcbk, data will be persisted
	/// </remarks>
	/// </summary>
	public class FacebookDataCache
	{
		/// <summary>
		/// Written with every save; on load, a file carrying any other version is ignored.
		/// </summary>
		private const int FORMAT_VERSION = 1;

		private const string FACEBOOK_DATA_FILE_NAME = "facebook_data";

		/// <summary>
		/// All facebook related user data in convenient format for json serealize/deserealize
		/// </summary>
		private class CachedData
		{
			public FacebookUserData playerData = new FacebookUserData();
			public List<FacebookUserData> friendDataList = new List<FacebookUserData>();

			public class CachedProgressData
			{
				public FacebookUserData userData;
				public string serializedProgress;
			}

			public List<CachedProgressData> cachedProgressDataList = new List<CachedProgressData>();

			public void ApplyToFacebookModel(FacebookModel model)
			{
				model.playerData = playerData;
				model.friendDataList = friendDataList;

				List<FacebookUserProgressData> fbProgressData = new List<FacebookUserProgressData>();
				// Each entry is restored inside its own try, so one unreadable progress string is
				// logged and skipped while the rest still load.
				foreach(CachedProgressData cachedProgress in cachedProgressDataList)
				{
					try
					{
						FacebookUserData userData = cachedProgress.userData;
						UserProgress userProgress = UserProgress.FromSbsData(JsonSerializedSBSData.Deserialize(cachedProgress.serializedProgress));
						fbProgressData.Add(new FacebookUserProgressData(userData, userProgress));
					}
					catch(System.Exception e)
					{
						SBDebug.LogWarning("Exception when restoring friends progress data from facebook cache", e.Message);
					}
				}

				// Receives the same player data and friend list assigned above, plus only those
				// progress entries that deserialized.
				model.Overwrite(playerData, friendDataList, fbProgressData);
			}

			public static CachedData FromFacebookModel(FacebookModel model)
			{
				CachedData data = new CachedData();
				data.playerData = model.playerData;
				data.friendDataList = model.friendDataList;
				data.cachedProgressDataList = new List<CachedProgressData>();
				// Each progress is flattened to its serialized text, which ApplyToFacebookModel
				// parses back through JsonSerializedSBSData.Deserialize.
				foreach(FacebookUserProgressData progressData in model.friendProgressDataList)
				{
					data.cachedProgressDataList.Add(new CachedProgressData
					{
						userData = progressData.FacebookUserData,
						serializedProgress = progressData.Progress.ToSbsData().Serialize()
					});
				}
				return data;
			}
		}

		private readonly SbsBasePathStorage _fileStorage;

		public FacebookDataCache()
		{
			_fileStorage = new SbsBasePathStorage(UnityEngine.Application.temporaryCachePath, new SbsFileStorage());
		}

		public void Save(FacebookModel facebookModel)
		{
			CachedData cachedData = CachedData.FromFacebookModel(facebookModel);
			string json = JsonMapper.ToJson(cachedData);
			try
			{
				_fileStorage.Save(FACEBOOK_DATA_FILE_NAME, new SbsRichData(json, FORMAT_VERSION));
			}
			catch(System.Exception e)
			{
				SBDebug.LogError(e);
			}
		}

		public void Load(FacebookModel facebookModel)
		{
			// With no file there is nothing to restore, and the model keeps whatever it already
			// holds.
			if(_fileStorage.Exists(FACEBOOK_DATA_FILE_NAME))
			{
				try
				{
					SbsRichData data = _fileStorage.Load(FACEBOOK_DATA_FILE_NAME);
					if(data.FormatVersion == FORMAT_VERSION)
					{
						string json = data.Data;

						CachedData cachedData = JsonMapper.ToObject<CachedData>(json);
						// A null result from the mapper is skipped rather than applied.
						if(cachedData != null)
						{
							cachedData.ApplyToFacebookModel(facebookModel);
						}
					}
				}
				catch(System.Exception e)
				{
					SBDebug.LogError(e);
				}
			}
		}
	}
}
