/*
 * Event arguments that carry one language's id as an integer.
 */
using System;

namespace TALNOTIA.Core
{
    public class SelectedLanguageEventArgs : EventArgs
    {
        public int IdLanguage { get; set; }
    }
}
