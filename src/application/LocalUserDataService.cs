/*
 * Persists the user data as two entries, progress and inventory, in a file store rooted under the
 * app's persistent data folder. Init must run first to build that store. HasSavedData is true only
 * when both entries exist, and Load then fills the model from them. Save writes both entries, each
 * tagged with FORMAT_VERSION.
 */
using System.IO;
using Alsanor.LitJSON;
using Alsanor.Services.Core.Data;
using Alsanor.Services.Core.Storage;
using UnityEngine;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// Keeps the user data in a local file.
    /// </summary>
    public class LocalUserDataService
    {
        private const int FORMAT_VERSION = 1;
        private const string PROGRESS = "user_progress";
        private const string INVENTORY = "user_inventory";

        private SbsBasePathStorage _storage;

        public void Init()
        {
            _storage = new SbsBasePathStorage(Path.Combine(Application.persistentDataPath, "user_data"), new SbsFileStorage());
        }

        public bool HasSavedData()
        {
            return _storage.Exists(PROGRESS) && _storage.Exists(INVENTORY);
        }

        public void Load(UserDataModel userDataModel)
        {
            userDataModel.progress = UserProgress.FromSbsData(new JsonSerializedSBSData(_storage.Load(PROGRESS).Data));
            // The inventory goes straight through LitJSON, while progress goes through its own SBS
            // data conversion.
            userDataModel.inventory = JsonMapper.ToObject<UserInventory>(_storage.Load(INVENTORY).Data);
        }

        public void Save(UserDataModel userDataModel)
        {
            _storage.Save(PROGRESS, new SbsRichData(userDataModel.progress.ToSbsData().Serialize(), FORMAT_VERSION));
            _storage.Save(INVENTORY, new SbsRichData(JsonMapper.ToJson(userDataModel.inventory), FORMAT_VERSION));
        }
    }
}
