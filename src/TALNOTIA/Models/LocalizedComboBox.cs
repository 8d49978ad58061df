namespace TALNOTIA.Models
{
    /// <summary>
    /// One entry of a combo box: the enum value it stands for and the Localization key of its text.
    /// </summary>
    public class LocalizedComboBox
    {
        public int Index { get; set; }
        public string LocalizationKey { get; set; }
    }
}
