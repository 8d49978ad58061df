namespace Free_Youtube_Downloader.Properties
{
    using System;

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "14.0.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        private delegate Settings DefaultGetter();
        public static Settings Default
        {
            get
            {
                try
                {
                    return ((DefaultGetter)Module.Invoke.Invoke(423)).Invoke();
                }
                catch
                {
                    throw;
                }
            }
        }

        private delegate int LinkTypeGetter(Settings p0);
        private delegate void LinkTypeSetter(Settings p0, int value);
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int linkType
        {
            get
            {
                try
                {
                    return ((LinkTypeGetter)Module.Invoke.Invoke(424)).Invoke(this);
                }
                catch
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    ((LinkTypeSetter)Module.Invoke.Invoke(425)).Invoke(this, value);
                }
                catch
                {
                    throw;
                }
            }
        }

        private delegate string LinkGetter(Settings p0);
        private delegate void LinkSetter(Settings p0, string value);
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string link
        {
            get
            {
                try
                {
                    return ((LinkGetter)Module.Invoke.Invoke(426)).Invoke(this);
                }
                catch
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    ((LinkSetter)Module.Invoke.Invoke(427)).Invoke(this, value);
                }
                catch
                {
                    throw;
                }
            }
        }

        private delegate bool AppOnTopGetter(Settings p0);
        private delegate void AppOnTopSetter(Settings p0, bool value);
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool appOnTop
        {
            get
            {
                try
                {
                    return ((AppOnTopGetter)Module.Invoke.Invoke(428)).Invoke(this);
                }
                catch
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    ((AppOnTopSetter)Module.Invoke.Invoke(429)).Invoke(this, value);
                }
                catch
                {
                    throw;
                }
            }
        }

        private delegate string OutputFolderGetter(Settings p0);
        private delegate void OutputFolderSetter(Settings p0, string value);
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string outputFolder
        {
            get
            {
                try
                {
                    return ((OutputFolderGetter)Module.Invoke.Invoke(430)).Invoke(this);
                }
                catch
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    ((OutputFolderSetter)Module.Invoke.Invoke(431)).Invoke(this, value);
                }
                catch
                {
                    throw;
                }
            }
        }

        private delegate bool UseFilterDurationGetter(Settings p0);
        private delegate void UseFilterDurationSetter(Settings p0, bool value);
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool useFilterDuration
        {
            get
            {
                try
                {
                    return ((UseFilterDurationGetter)Module.Invoke.Invoke(432)).Invoke(this);
                }
                catch
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    ((UseFilterDurationSetter)Module.Invoke.Invoke(433)).Invoke(this, value);
                }
                catch
                {
                    throw;
                }
            }
        }

        private delegate int FilterDurationSecondsGetter(Settings p0);
        private delegate void FilterDurationSecondsSetter(Settings p0, int value);
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int filterDurationSeconds
        {
            get
            {
                try
                {
                    return ((FilterDurationSecondsGetter)Module.Invoke.Invoke(434)).Invoke(this);
                }
                catch
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    ((FilterDurationSecondsSetter)Module.Invoke.Invoke(435)).Invoke(this, value);
                }
                catch
                {
                    throw;
                }
            }
        }

        private delegate string FilterDurationOperatorGetter(Settings p0);
        private delegate void FilterDurationOperatorSetter(Settings p0, string value);
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(">")]
        public string filterDurationOperator
        {
            get
            {
                try
                {
                    return ((FilterDurationOperatorGetter)Module.Invoke.Invoke(436)).Invoke(this);
                }
                catch
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    ((FilterDurationOperatorSetter)Module.Invoke.Invoke(437)).Invoke(this, value);
                }
                catch
                {
                    throw;
                }
            }
        }

        private delegate bool UseProxyGetter(Settings p0);
        private delegate void UseProxySetter(Settings p0, bool value);
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool useProxy
        {
            get
            {
                try
                {
                    return ((UseProxyGetter)Module.Invoke.Invoke(438)).Invoke(this);
                }
                catch
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    ((UseProxySetter)Module.Invoke.Invoke(439)).Invoke(this, value);
                }
                catch
                {
                    throw;
                }
            }
        }

        private delegate string ProxyGetter(Settings p0);
        private delegate void ProxySetter(Settings p0, string value);
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("socks5://127.0.0.1:1080")]
        public string proxy
        {
            get
            {
                try
                {
                    return ((ProxyGetter)Module.Invoke.Invoke(440)).Invoke(this);
                }
                catch
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    ((ProxySetter)Module.Invoke.Invoke(441)).Invoke(this, value);
                }
                catch
                {
                    throw;
                }
            }
        }

        private delegate int ConcurrentConnectionsGetter(Settings p0);
        private delegate void ConcurrentConnectionsSetter(Settings p0, int value);
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int concurrentConnections
        {
            get
            {
                try
                {
                    return ((ConcurrentConnectionsGetter)Module.Invoke.Invoke(442)).Invoke(this);
                }
                catch
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    ((ConcurrentConnectionsSetter)Module.Invoke.Invoke(443)).Invoke(this, value);
                }
                catch
                {
                    throw;
                }
            }
        }

        private delegate bool AskForFilenameGetter(Settings p0);
        private delegate void AskForFilenameSetter(Settings p0, bool value);
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool askForFilename
        {
            get
            {
                try
                {
                    return ((AskForFilenameGetter)Module.Invoke.Invoke(444)).Invoke(this);
                }
                catch
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    ((AskForFilenameSetter)Module.Invoke.Invoke(445)).Invoke(this, value);
                }
                catch
                {
                    throw;
                }
            }
        }

        private delegate bool UseCookieGetter(Settings p0);
        private delegate void UseCookieSetter(Settings p0, bool value);
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool useCookie
        {
            get
            {
                try
                {
                    return ((UseCookieGetter)Module.Invoke.Invoke(446)).Invoke(this);
                }
                catch
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    ((UseCookieSetter)Module.Invoke.Invoke(447)).Invoke(this, value);
                }
                catch
                {
                    throw;
                }
            }
        }

        private delegate string CookieGetter(Settings p0);
        private delegate void CookieSetter(Settings p0, string value);
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string cookie
        {
            get
            {
                try
                {
                    return ((CookieGetter)Module.Invoke.Invoke(448)).Invoke(this);
                }
                catch
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    ((CookieSetter)Module.Invoke.Invoke(449)).Invoke(this, value);
                }
                catch
                {
                    throw;
                }
            }
        }

        private delegate string YoutubedlVersionGetter(Settings p0);
        private delegate void YoutubedlVersionSetter(Settings p0, string value);
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string youtubedlVersion
        {
            get
            {
                try
                {
                    return ((YoutubedlVersionGetter)Module.Invoke.Invoke(450)).Invoke(this);
                }
                catch
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    ((YoutubedlVersionSetter)Module.Invoke.Invoke(451)).Invoke(this, value);
                }
                catch
                {
                    throw;
                }
            }
        }

        private delegate bool TrailActivatedGetter(Settings p0);
        private delegate void TrailActivatedSetter(Settings p0, bool value);
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool trailActivated
        {
            get
            {
                try
                {
                    return ((TrailActivatedGetter)Module.Invoke.Invoke(452)).Invoke(this);
                }
                catch
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    ((TrailActivatedSetter)Module.Invoke.Invoke(453)).Invoke(this, value);
                }
                catch
                {
                    throw;
                }
            }
        }

        private delegate int RateLimitGetter(Settings p0);
        private delegate void RateLimitSetter(Settings p0, int value);
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2048")]
        public int rate_limit
        {
            get
            {
                try
                {
                    return ((RateLimitGetter)Module.Invoke.Invoke(454)).Invoke(this);
                }
                catch
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    ((RateLimitSetter)Module.Invoke.Invoke(455)).Invoke(this, value);
                }
                catch
                {
                    throw;
                }
            }
        }

        private delegate global::System.Guid ClientGuidGetter(Settings p0);
        private delegate void ClientGuidSetter(Settings p0, global::System.Guid value);
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("00000000-0000-0000-0000-000000000000")]
        public global::System.Guid clientGuid
        {
            get
            {
                try
                {
                    return ((ClientGuidGetter)Module.Invoke.Invoke(456)).Invoke(this);
                }
                catch
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    ((ClientGuidSetter)Module.Invoke.Invoke(457)).Invoke(this, value);
                }
                catch
                {
                    throw;
                }
            }
        }

        private delegate bool AutoStartGetter(Settings p0);
        private delegate void AutoStartSetter(Settings p0, bool value);
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool autoStart
        {
            get
            {
                try
                {
                    return ((AutoStartGetter)Module.Invoke.Invoke(458)).Invoke(this);
                }
                catch
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    ((AutoStartSetter)Module.Invoke.Invoke(459)).Invoke(this, value);
                }
                catch
                {
                    throw;
                }
            }
        }
    }
}
