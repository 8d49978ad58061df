using System.IO;

namespace TALNOTIA.Core
{
    internal static class Utils
    {
        /// <summary>
        /// The full path of a program found in the current folder or on PATH, else null. A name
        /// ending in ".exe" that is found nowhere is looked for again without it, so the yt-dlp and
        /// ffmpeg programs installed by a Linux package are found under their own names.
        /// </summary>
        public static string GetFullPath(string fileName)
        {
            if (File.Exists(fileName))
                return Path.GetFullPath(fileName);

            foreach (string folder in (System.Environment.GetEnvironmentVariable("PATH") ?? string.Empty).Split(Path.PathSeparator))
            {
                string fullPath = Path.Combine(folder, fileName);
                if (File.Exists(fullPath))
                    return fullPath;
            }

            return fileName.EndsWith(".exe") ? GetFullPath(Path.GetFileNameWithoutExtension(fileName)) : null;
        }
    }
}
