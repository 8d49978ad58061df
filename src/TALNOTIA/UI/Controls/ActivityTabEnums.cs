namespace TALNOTIA.UI.Controls
{
    /// <summary>
    /// Indexes of the download tab's quality combo that are limited features.
    /// </summary>
    public enum ActivityTabVideoQuality
    {
        Download8k = 1,
        Download4k = 2
    }

    /// <summary>
    /// Index of the convert type combo that asks for a manual ffmpeg command.
    /// </summary>
    public enum ActivityTabConvertType
    {
        Manual = 8
    }
}
