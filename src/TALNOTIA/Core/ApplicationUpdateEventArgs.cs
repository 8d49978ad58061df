/*
 * Event data for an application update: download address, release notes and version text.
 */
using System;

namespace TALNOTIA.Core
{
    public class ApplicationUpdateEventArgs : EventArgs
    {
        public string Url { get; set; }

        public string ReleaseNotes { get; set; }

        public string Version { get; set; }
    }
}
