// Stand-in for the outside library Atih.Outils.ZipLib: unpacks a zip with SharpCompress.
using System.IO;
using SharpCompress.Archives;
using SharpCompress.Common;

namespace Atih.Outils.ZipLib
{
    public class AtihZipNetLib
    {
        public string ZipFileName { get; set; }

        public string OutputFolder { get; set; }

        /// <summary>
        /// Extracts ZipFileName into OutputFolder (created if needed), overwriting files already there.
        /// A missing or damaged archive throws.
        /// </summary>
        public void Unzip()
        {
            Directory.CreateDirectory(OutputFolder);
            using (IArchive archive = ArchiveFactory.Open(ZipFileName))
            {
                archive.WriteToDirectory(OutputFolder, new ExtractionOptions { ExtractFullPath = true, Overwrite = true });
            }
        }
    }
}
