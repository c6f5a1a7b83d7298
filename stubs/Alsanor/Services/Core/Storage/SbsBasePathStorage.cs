// Stands in for the Alsanor SBS storage under a folder (Alsanor.Services.Core.Storage.SbsBasePathStorage): named records as JSON files.
using System.IO;

namespace Alsanor.Services.Core.Storage
{
    public class SbsBasePathStorage
    {
        private readonly string _basePath;
        private readonly SbsFileStorage _storage;

        public SbsBasePathStorage(string basePath, SbsFileStorage storage)
        {
            _basePath = basePath;
            _storage = storage;
        }

        public void Save(string name, SbsRichData data)
        {
            var record = new StoredRecord { formatVersion = data.FormatVersion, data = data.Data };
            _storage.Write(PathOf(name), LitJSON.JsonMapper.ToJson(record));
        }

        public bool Exists(string name)
        {
            return _storage.Exists(PathOf(name));
        }

        public SbsRichData Load(string name)
        {
            var record = LitJSON.JsonMapper.ToObject<StoredRecord>(_storage.Read(PathOf(name)));
            return new SbsRichData(record.data, record.formatVersion);
        }

        private string PathOf(string name)
        {
            return Path.Combine(_basePath, name + ".json");
        }

        private class StoredRecord
        {
            public int formatVersion;
            public string data;
        }
    }
}
