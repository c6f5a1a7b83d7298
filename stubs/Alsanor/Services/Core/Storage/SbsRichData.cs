// Stands in for the Alsanor SBS storage record (Alsanor.Services.Core.Storage.SbsRichData): data with the version of its format.
namespace Alsanor.Services.Core.Storage
{
    public class SbsRichData
    {
        public SbsRichData(string data, int formatVersion)
        {
            Data = data;
            FormatVersion = formatVersion;
        }

        public string Data { get; private set; }
        public int FormatVersion { get; private set; }
    }
}
