/*
 * Keeps the activity grid's six column fill weights and its sort column and sort order as
 * user-scoped values that ApplicationSettingsBase loads and saves by property name. Every property
 * reads and writes the base indexer under its own nameof name, so renaming a property also renames
 * the stored key. Default is one shared instance used by all callers.
 */
using System.Configuration;

namespace TALNOTIA.Properties
{
    /// <summary>
    /// The activity grid's column widths and sort, kept per user between runs.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so the base class serializes reads and writes made from
        /// several threads.
        /// </summary>
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        /// <summary>
        /// Each weight reads back 0 until a value has been saved; the cast to float relies on the
        /// stored value having that declared type.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("0")]
        public float Column0FillWeight { get { return (float)this[nameof(Column0FillWeight)]; } set { this[nameof(Column0FillWeight)] = value; } }

        [UserScopedSetting, DefaultSettingValue("0")]
        public float Column1FillWeight { get { return (float)this[nameof(Column1FillWeight)]; } set { this[nameof(Column1FillWeight)] = value; } }

        [UserScopedSetting, DefaultSettingValue("0")]
        public float Column2FillWeight { get { return (float)this[nameof(Column2FillWeight)]; } set { this[nameof(Column2FillWeight)] = value; } }

        [UserScopedSetting, DefaultSettingValue("0")]
        public float Column3FillWeight { get { return (float)this[nameof(Column3FillWeight)]; } set { this[nameof(Column3FillWeight)] = value; } }

        [UserScopedSetting, DefaultSettingValue("0")]
        public float Column4FillWeight { get { return (float)this[nameof(Column4FillWeight)]; } set { this[nameof(Column4FillWeight)] = value; } }

        [UserScopedSetting, DefaultSettingValue("0")]
        public float Column5FillWeight { get { return (float)this[nameof(Column5FillWeight)]; } set { this[nameof(Column5FillWeight)] = value; } }

        /// <summary>
        /// SortColumn reads back 0 until saved, while SortOrder is free text stored and returned
        /// exactly as given.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("0")]
        public int SortColumn { get { return (int)this[nameof(SortColumn)]; } set { this[nameof(SortColumn)] = value; } }

        [UserScopedSetting, DefaultSettingValue("")]
        public string SortOrder { get { return (string)this[nameof(SortOrder)]; } set { this[nameof(SortOrder)] = value; } }
    }
}
