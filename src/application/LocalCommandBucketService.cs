using System.Collections.Generic;
using System.IO;
using Alsanor.LitJSON;
using UnityEngine;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// Keeps the command bucket in a local file until its commands are applied.
    /// </summary>
    public class LocalCommandBucketService
    {
        private string _path;

        public void Init()
        {
            _path = Path.Combine(Application.persistentDataPath, "command_bucket.json");
        }

        public List<SbsCommand> Load()
        {
            return File.Exists(_path) ? JsonMapper.ToObject<List<SbsCommand>>(File.ReadAllText(_path)) : new List<SbsCommand>();
        }

        public void Save(List<SbsCommand> commands)
        {
            File.WriteAllText(_path, JsonMapper.ToJson(commands));
        }
    }
}
