/*
 * Carries the link a paywall hands to activation handlers.
 */
namespace TALNOTIA.UI
{
    using System;

    public class OpenActivationEventArgs : EventArgs
    {
        public string Data { get; set; }
    }
}
