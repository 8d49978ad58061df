namespace Free_Youtube_Downloader.Properties
{
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        private delegate global::System.Resources.ResourceManager ResourceManagerGetter();
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                try
                {
                    return ((ResourceManagerGetter)Module.Invoke.Invoke(407)).Invoke();
                }
                catch
                {
                    throw;
                }
            }
        }

        private delegate global::System.Globalization.CultureInfo CultureGetter();
        private delegate void CultureSetter(global::System.Globalization.CultureInfo value);
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                try
                {
                    return ((CultureGetter)Module.Invoke.Invoke(408)).Invoke();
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
                    ((CultureSetter)Module.Invoke.Invoke(409)).Invoke(value);
                }
                catch
                {
                    throw;
                }
            }
        }

        private delegate System.Drawing.Bitmap Bitmap2639877Getter();
        internal static System.Drawing.Bitmap _2639877_32
        {
            get
            {
                try
                {
                    return ((Bitmap2639877Getter)Module.Invoke.Invoke(410)).Invoke();
                }
                catch
                {
                    throw;
                }
            }
        }

        private delegate System.Drawing.Bitmap Bitmap3162614Getter();
        internal static System.Drawing.Bitmap _3162614_32
        {
            get
            {
                try
                {
                    return ((Bitmap3162614Getter)Module.Invoke.Invoke(411)).Invoke();
                }
                catch
                {
                    throw;
                }
            }
        }

        private delegate System.Drawing.Bitmap Bitmap3209287Getter();
        internal static System.Drawing.Bitmap _3209287_32
        {
            get
            {
                try
                {
                    return ((Bitmap3209287Getter)Module.Invoke.Invoke(412)).Invoke();
                }
                catch
                {
                    throw;
                }
            }
        }

        private delegate System.Drawing.Bitmap Bitmap3643773Getter();
        internal static System.Drawing.Bitmap _3643773_32
        {
            get
            {
                try
                {
                    return ((Bitmap3643773Getter)Module.Invoke.Invoke(413)).Invoke();
                }
                catch
                {
                    throw;
                }
            }
        }

        private delegate System.Drawing.Bitmap Bitmap4200472Getter();
        internal static System.Drawing.Bitmap _4200472_32
        {
            get
            {
                try
                {
                    return ((Bitmap4200472Getter)Module.Invoke.Invoke(414)).Invoke();
                }
                catch
                {
                    throw;
                }
            }
        }

        private delegate System.Drawing.Bitmap Bitmap4200472AltGetter();
        internal static System.Drawing.Bitmap _4200472_321
        {
            get
            {
                try
                {
                    return ((Bitmap4200472AltGetter)Module.Invoke.Invoke(415)).Invoke();
                }
                catch
                {
                    throw;
                }
            }
        }

        private delegate System.Drawing.Bitmap PlayIconGetter();
        internal static System.Drawing.Bitmap _928430_go_media_music_play_playing_icon
        {
            get
            {
                try
                {
                    return ((PlayIconGetter)Module.Invoke.Invoke(416)).Invoke();
                }
                catch
                {
                    throw;
                }
            }
        }

        private delegate System.Drawing.Bitmap CancelIconGetter();
        internal static System.Drawing.Bitmap iconfinder_Cancel_1493282
        {
            get
            {
                try
                {
                    return ((CancelIconGetter)Module.Invoke.Invoke(417)).Invoke();
                }
                catch
                {
                    throw;
                }
            }
        }

        private delegate System.Drawing.Bitmap CloseIconGetter();
        internal static System.Drawing.Bitmap iconfinder_close_4879885
        {
            get
            {
                try
                {
                    return ((CloseIconGetter)Module.Invoke.Invoke(418)).Invoke();
                }
                catch
                {
                    throw;
                }
            }
        }

        private delegate System.Drawing.Bitmap CrossIconGetter();
        internal static System.Drawing.Bitmap iconfinder_cross_24_103181__1_
        {
            get
            {
                try
                {
                    return ((CrossIconGetter)Module.Invoke.Invoke(419)).Invoke();
                }
                catch
                {
                    throw;
                }
            }
        }

        private delegate System.Drawing.Bitmap TickMarkIconGetter();
        internal static System.Drawing.Bitmap iconfinder_Tick_Mark_1398911
        {
            get
            {
                try
                {
                    return ((TickMarkIconGetter)Module.Invoke.Invoke(420)).Invoke();
                }
                catch
                {
                    throw;
                }
            }
        }

        private delegate System.Drawing.Bitmap LogoGetter();
        internal static System.Drawing.Bitmap logo
        {
            get
            {
                try
                {
                    return ((LogoGetter)Module.Invoke.Invoke(421)).Invoke();
                }
                catch
                {
                    throw;
                }
            }
        }

        private delegate System.Drawing.Bitmap NoThumbGetter();
        internal static System.Drawing.Bitmap no_thumb
        {
            get
            {
                try
                {
                    return ((NoThumbGetter)Module.Invoke.Invoke(422)).Invoke();
                }
                catch
                {
                    throw;
                }
            }
        }
    }
}
