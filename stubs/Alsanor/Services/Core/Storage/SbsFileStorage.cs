// Stands in for the Alsanor SBS file storage (Alsanor.Services.Core.Storage.SbsFileStorage): text files on disk.
using System.IO;

namespace Alsanor.Services.Core.Storage
{
    public class SbsFileStorage
    {
        public bool Exists(string path)
        {
            return File.Exists(path);
        }

        public string Read(string path)
        {
            return File.ReadAllText(path);
        }

        public void Write(string path, string text)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
        }
    }
}
