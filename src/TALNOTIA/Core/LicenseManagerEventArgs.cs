/*
 * Licence event data; Data holds a renewal address or an unrecognised status.
 */
using System;

namespace TALNOTIA.Core
{
    public class LicenseManagerEventArgs : EventArgs
    {
        public string Data { get; set; }
    }
}
