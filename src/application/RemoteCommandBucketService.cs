using System.Collections.Generic;
using Alsanor.LitJSON;
using Alsanor.Services;
using Alsanor.Services.Core.Data;
using Promises;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// Reads the command bucket from the server. Taken commands are removed from the server's
    /// bucket, so each is handed out once.
    /// </summary>
    public class RemoteCommandBucketService
    {
        private readonly List<SbsCommand> _taken = new List<SbsCommand>();

        public void Init()
        {
            _taken.Clear();
        }

        public List<SbsCommand> Take()
        {
            _taken.Clear();
            if (SbsService.IsAuthenticated())
            {
                SBS.KeyValueStore.ReadFromBucketAsync(SbsBucketNames.COMMAND).OnFulfilled += TakeFrom;
            }
            return new List<SbsCommand>(_taken);
        }

        private void TakeFrom(JsonSerializedSBSData data)
        {
            if (data == null)
            {
                return;
            }
            _taken.AddRange(JsonMapper.ToObject<List<SbsCommand>>(data.Serialize()));
            SBS.KeyValueStore.WriteToBucketAsync(SbsBucketNames.COMMAND, new JsonSerializedSBSData("[]"));
        }
    }
}
