using System;

namespace TALNOTIA.Core
{
    public enum KnownFolder
    {
        Documents
    }

    /// <summary>
    /// The user's standard folders, used when no download or convert folder has been chosen.
    /// </summary>
    public static class KnownFolders
    {
        public static string GetPath(KnownFolder knownFolder)
        {
            switch (knownFolder)
            {
                default:
                    return Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            }
        }
    }
}
