/*
 * Holds the user-scoped editor settings behind one synchronized instance reached through Default,
 * so every caller reads and writes the same values. Font and WordWrap are read and written by name
 * through the settings base indexer, and MainForm sets them from the Format menu and saves them
 * when its window closes. WordWrap reads as false until a value has been stored.
 */
namespace NotepadExpress.Properties
{
    /// <summary>
    /// User settings kept between runs: the editor font and the word wrap mode.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the single instance so that its members can be used from more than
        /// one thread.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::System.Drawing.Font Font
        {
            get
            {
                return ((global::System.Drawing.Font)(this["Font"]));
            }
            set
            {
                this["Font"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool WordWrap
        {
            get
            {
                return ((bool)(this["WordWrap"]));
            }
            set
            {
                this["WordWrap"] = value;
            }
        }
    }
}
