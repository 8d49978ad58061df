/*
 * Event data carrying the download address of an available component update.
 */
using System;

namespace TALNOTIA.Core
{
    public class ComponentUpdateEventArgs : EventArgs
    {
        public string Url { get; set; }
    }
}
