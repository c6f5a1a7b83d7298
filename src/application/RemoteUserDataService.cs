using System.Collections;
using Alsanor.LitJSON;
using Alsanor.Services;
using Alsanor.Services.Core.Data;
using Promises;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// Keeps the user data in the server's key-value buckets. It remembers the server's copies as
    /// last read or written; they are null until then, or when the server has none. The shared
    /// inventory is given only when a fetch found it changed since then, so the server's older copy
    /// does not replace a newer local inventory.
    /// </summary>
    public class RemoteUserDataService
    {
        private JsonSerializedSBSData _progress;
        private JsonSerializedSBSData _inventory;
        private bool _isInventoryNewer;

        public void Init()
        {
            _progress = null;
            _inventory = null;
        }

        public IEnumerator Fetch()
        {
            Promise<JsonSerializedSBSData> progress = SBS.KeyValueStore.ReadFromBucketAsync(SbsBucketNames.USER_PROGRESS);
            Promise<JsonSerializedSBSData> inventory = SBS.KeyValueStore.ReadFromBucketAsync(SbsBucketNames.USER_INVENTORY);
            while (progress.state == PromiseState.Pending || inventory.state == PromiseState.Pending)
            {
                yield return null;
            }
            progress.OnFulfilled += data => _progress = data;
            inventory.OnFulfilled += data =>
            {
                _isInventoryNewer = data != null && (_inventory == null || data.Serialize() != _inventory.Serialize());
                _inventory = data;
            };
        }

        public UserProgress GetProgress()
        {
            return _progress == null ? null : UserProgress.FromSbsData(_progress);
        }

        public UserInventory GetSharedInventory()
        {
            return _isInventoryNewer ? JsonMapper.ToObject<UserInventory>(_inventory.Serialize()) : null;
        }

        /// <summary>
        /// Nothing is written while the player is not authenticated.
        /// </summary>
        public void Save(UserDataModel userDataModel)
        {
            if (!SbsService.IsAuthenticated())
            {
                return;
            }
            var progress = userDataModel.progress.ToSbsData();
            var inventory = new JsonSerializedSBSData(JsonMapper.ToJson(userDataModel.inventory));
            SBS.KeyValueStore.WriteToBucketAsync(SbsBucketNames.USER_PROGRESS, progress).OnFulfilled += written => _progress = progress;
            SBS.KeyValueStore.WriteToBucketAsync(SbsBucketNames.USER_INVENTORY, inventory).OnFulfilled += written => _inventory = inventory;
        }
    }
}
