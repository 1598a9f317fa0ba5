/*
 * Keeps application-wide state in one AppScope instance, created by a static initializer and
 * returned by Instance(). That state is the chosen UI language, held both as a table index
 * (langIndex) and as a Windows language id (langId), plus two Locator objects, a dirty flag, an
 * advanced-features flag and a native module handle. At construction the display language from
 * Settings is matched against a fixed list of language ids. If it matches none, the user's default
 * UI language from kernel32 is mapped to an index, and that index is then turned back into an id.
 * The two flags raise their events only when their value actually changes, and Dispose hands the
 * module handle to FreeLibrary.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using vLocFormsCppData;

namespace vLocFormsCpp {
    /// <summary>
    /// Singleton: the constructor is private and the only instance lives in the static field
    /// appScope, so every caller shares the same language fields, flags and Locators.
    /// </summary>
    public class AppScope : IDisposable {
        /// <summary>
        /// Backing delegate for FileDirtyChanged. The FileDirty setter invokes it directly rather
        /// than going through raise_FileDirtyChanged.
        /// </summary>
        private EventHandler fileDirtyChanged;

        public event EventHandler FileDirtyChanged {
            // Synchronized locks the instance for add and remove, so two threads subscribing at
            // once cannot lose a handler in the Combine read-modify-write.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                fileDirtyChanged = (EventHandler)System.Delegate.Combine(fileDirtyChanged, value);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                fileDirtyChanged = (EventHandler)System.Delegate.Remove(fileDirtyChanged, value);
            }
        }

        protected void raise_FileDirtyChanged(object sender, System.EventArgs e) {
            if (fileDirtyChanged != null) fileDirtyChanged(sender, e);
        }

        /// <summary>
        /// Built during type initialization, so the constructor, and with it the read of
        /// Settings.Instance(), runs before Instance() first returns.
        /// </summary>
        private static AppScope appScope = new AppScope();
        private bool fileDirty;
        private EventHandler advancedFeaturesChanged;
        /// <summary>
        /// Each Locator is created once in the constructor and exposed read-only through UsbLocator
        /// and CfgLocator.
        /// </summary>
        private Locator usbLocator;
        private Locator cfgLocator;

        /// <summary>
        /// Native module handle, where null means none is held. Nothing here loads it; Dispose
        /// passes a non-null value to FreeLibrary.
        /// </summary>
        public unsafe void* resHandle;

        /// <summary>
        /// Index 0 to 24 into the language list. LangIndexToLangId gives the matching id and maps
        /// any other value to 1033.
        /// </summary>
        public int langIndex;
        /// <summary>
        /// Windows language id kept in step with langIndex by GetLangidFormConfig.
        /// </summary>
        public int langId;

        [DllImport("kernel32.dll")]
        private static extern ushort GetUserDefaultUILanguage();

        /// <summary>
        /// Returns nonzero on success. The fallback path in GetSystemDefaultLangIndex only changes
        /// langIndex when this call succeeds.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern int SetThreadLocale(uint Locale);

        [DllImport("kernel32.dll")]
        private static unsafe extern int FreeLibrary(void* hLibModule);

        private AppScope()
            : base() {
            usbLocator = new Locator();
            cfgLocator = new Locator();

            // Defaults are written before the lookup because GetSystemDefaultLangIndex can return
            // without touching langIndex when SetThreadLocale fails, leaving this 0 in place.
            langIndex = 0;
            langId = 1033;
            GetLangidFormConfig(Settings.Instance().DisplayLanguage);
        }

        /// <summary>
        /// Maps the user's default UI language to a langIndex in two stages. First comes an exact
        /// match on the full id, then a retry on its low byte that also sets the thread locale. It
        /// writes only langIndex and leaves langId to the caller.
        /// </summary>
        private void GetSystemDefaultLangIndex() {
            ushort uiLanguage = GetUserDefaultUILanguage();
            // Ids up to 0x804, other than 0x804 itself, are matched by their offset from 0x404;
            // for example 0x407 gives offset 3 and langIndex 1. Ids below 0x404 give a negative
            // offset, hit the default and fall through to the low-byte switch.
            if(uiLanguage <= 0x804)
                if(uiLanguage != 0x804)
                    switch(uiLanguage - 0x404) {
                        case 0:
                            langIndex = 16;
                            return;
                        case 1:
                            langIndex = 14;
                            return;
                        case 2:
                            langIndex = 22;
                            return;
                        case 3:
                            langIndex = 1;
                            return;
                        case 4:
                            langIndex = 23;
                            return;
                        case 5:
                            langIndex = 0;
                            return;
                        case 7:
                            langIndex = 19;
                            return;
                        case 8:
                            langIndex = 3;
                            return;
                        case 10:
                            langIndex = 15;
                            return;
                        case 12:
                            langIndex = 5;
                            return;
                        case 13:
                            langIndex = 17;
                            return;
                        case 14:
                            langIndex = 21;
                            return;
                        case 15:
                            langIndex = 2;
                            return;
                        case 16:
                            langIndex = 18;
                            return;
                        case 17:
                            langIndex = 4;
                            return;
                        case 18:
                            langIndex = 24;
                            return;
                        case 20:
                            langIndex = 10;
                            return;
                        case 21:
                            langIndex = 9;
                            return;
                        case 22:
                            langIndex = 13;
                            return;
                        case 25:
                            langIndex = 7;
                            return;
                        case 27:
                            langIndex = 20;
                            return;
                        case 32:
                            langIndex = 11;
                            return;
                        case 35:
                            langIndex = 8;
                            return;
                        default:
                            // Offsets not listed, such as 6, leave the switch without returning
                            // and are retried below. For example 0x40A gives offset 6 here, then
                            // 0x0A - 4 = 6 there, which calls SetThreadLocale(3082) and sets
                            // langIndex 6.
                            break;
                    }
                else {
                    langIndex = 16;
                    return;
                }
            else
                switch(uiLanguage) {
                    case 0x816:
                        langIndex = 24;
                        return;
                    case 0x81A:
                        langIndex = 12;
                        return;
                    case 0xC0A:
                        langIndex = 6;
                        return;
                    default:
                        break;
                }

            // Fall back to the primary language of the UI language.
            switch((uiLanguage & 0xFF) - 4) {
                case 0:
                    if(SetThreadLocale(2052) != 0)
                        langIndex = 16;
                    return;
                case 1:
                    if(SetThreadLocale(1029) != 0)
                        langIndex = 14;
                    return;
                case 2:
                    if(SetThreadLocale(1030) != 0)
                        langIndex = 22;
                    return;
                case 3:
                    if(SetThreadLocale(1031) != 0)
                        langIndex = 1;
                    return;
                case 4:
                    if(SetThreadLocale(1032) != 0)
                        langIndex = 23;
                    return;
                // The one case that sets its index without calling SetThreadLocale.
                case 5:
                    langIndex = 0;
                    return;
                case 6:
                    if(SetThreadLocale(3082) != 0)
                        langIndex = 6;
                    return;
                case 7:
                    if(SetThreadLocale(1035) != 0)
                        langIndex = 19;
                    return;
                case 8:
                    if(SetThreadLocale(1036) != 0)
                        langIndex = 3;
                    return;
                case 10:
                    if(SetThreadLocale(1038) != 0)
                        langIndex = 15;
                    return;
                case 12:
                    if(SetThreadLocale(1040) != 0)
                        langIndex = 5;
                    return;
                case 13:
                    if(SetThreadLocale(1041) != 0)
                        langIndex = 17;
                    return;
                case 14:
                    if(SetThreadLocale(1042) != 0)
                        langIndex = 21;
                    return;
                case 15:
                    if(SetThreadLocale(1043) != 0)
                        langIndex = 2;
                    return;
                case 16:
                    if(SetThreadLocale(1044) != 0)
                        langIndex = 18;
                    return;
                case 17:
                    if(SetThreadLocale(1045) != 0)
                        langIndex = 4;
                    return;
                case 18:
                    if(SetThreadLocale(2070) != 0)
                        langIndex = 24;
                    return;
                case 20:
                    if(SetThreadLocale(1048) != 0)
                        langIndex = 10;
                    return;
                case 21:
                    if(SetThreadLocale(1049) != 0)
                        langIndex = 9;
                    return;
                case 22:
                    if(SetThreadLocale(1050) != 0)
                        langIndex = 13;
                    return;
                case 25:
                    if(SetThreadLocale(1053) != 0)
                        langIndex = 7;
                    return;
                case 27:
                    if(SetThreadLocale(1055) != 0)
                        langIndex = 20;
                    return;
                case 32:
                    if(SetThreadLocale(1060) != 0)
                        langIndex = 11;
                    return;
                case 35:
                    if(SetThreadLocale(1063) != 0)
                        langIndex = 8;
                    return;
                default:
                    break;
            }
            // Any low byte not listed above resets the index to 0.
            langIndex = 0;
        }

        /// <summary>
        /// Treats the configured value as a language id. A listed id sets both fields directly,
        /// each with the index LangIndexToLangId would map back to that same id. Any other value
        /// derives the index from the system UI language and then the id from that index.
        /// </summary>
        private void GetLangidFormConfig(int LangConfig) {
            switch(LangConfig) {
                case 1029:
                    langId = 1029;
                    langIndex = 14;
                    break;
                case 1030:
                    langId = 1030;
                    langIndex = 22;
                    break;
                case 1031:
                    langId = 1031;
                    langIndex = 1;
                    break;
                case 1032:
                    langId = 1032;
                    langIndex = 23;
                    break;
                case 1033:
                    langId = 1033;
                    langIndex = 0;
                    break;
                case 1035:
                    langId = 1035;
                    langIndex = 19;
                    break;
                case 1036:
                    langId = 1036;
                    langIndex = 3;
                    break;
                case 1038:
                    langId = 1038;
                    langIndex = 15;
                    break;
                case 1040:
                    langId = 1040;
                    langIndex = 5;
                    break;
                case 1041:
                    langId = 1041;
                    langIndex = 17;
                    break;
                case 1042:
                    langId = 1042;
                    langIndex = 21;
                    break;
                case 1043:
                    langId = 1043;
                    langIndex = 2;
                    break;
                case 1044:
                    langId = 1044;
                    langIndex = 18;
                    break;
                case 1045:
                    langId = 1045;
                    langIndex = 4;
                    break;
                case 1048:
                    langId = 1048;
                    langIndex = 10;
                    break;
                case 1049:
                    langId = 1049;
                    langIndex = 9;
                    break;
                case 1050:
                    langId = 1050;
                    langIndex = 13;
                    break;
                case 1053:
                    langId = 1053;
                    langIndex = 7;
                    break;
                case 1055:
                    langIndex = 20;
                    langId = 1055;
                    break;
                case 1060:
                    langId = 1060;
                    langIndex = 11;
                    break;
                case 1063:
                    langId = 1063;
                    langIndex = 8;
                    break;
                case 2052:
                    langId = 2052;
                    langIndex = 16;
                    break;
                case 2070:
                    langId = 2070;
                    langIndex = 24;
                    break;
                case 2074:
                    langId = 2074;
                    langIndex = 12;
                    break;
                case 3082:
                    langId = 3082;
                    langIndex = 6;
                    break;
                default:
                    GetSystemDefaultLangIndex();
                    // Called for its side effect of writing the langId field; the returned value
                    // is not used here.
                    LangIndexToLangId(langIndex);
                    break;
            }
        }

        /// <summary>
        /// Releases resHandle through FreeLibrary when it is non-null; the field itself is left as
        /// it was.
        /// </summary>
        private unsafe void FreeResourceLibrary() {
            void* hLibModule;

            hLibModule = resHandle;
            if(hLibModule != (void*)0)
                FreeLibrary(hLibModule);
        }

        /// <summary>
        /// Returns the single shared instance built by the static initializer.
        /// </summary>
        public static AppScope Instance() {
            return appScope;
        }

        /// <summary>
        /// The text of string id for a language. Only the English table ships, so every language
        /// reads it.
        /// </summary>
        public string GetStringText(int langId, int id) {
            return StringTable.GetString(id);
        }

        /// <summary>
        /// The parameter shadows the langIndex field, which stays unchanged. The method both
        /// returns the id and stores it in the langId field, so calling it changes shared state.
        /// Out-of-range input, such as 25 or -1, yields 1033.
        /// </summary>
        public int LangIndexToLangId(int langIndex) {
            switch(langIndex) {
                case 0:
                    langId = 1033;
                    break;
                case 1:
                    langId = 1031;
                    break;
                case 2:
                    langId = 1043;
                    break;
                case 3:
                    langId = 1036;
                    break;
                case 4:
                    langId = 1045;
                    break;
                case 5:
                    langId = 1040;
                    break;
                case 6:
                    langId = 3082;
                    break;
                case 7:
                    langId = 1053;
                    break;
                case 8:
                    langId = 1063;
                    break;
                case 9:
                    langId = 1049;
                    break;
                case 10:
                    langId = 1048;
                    break;
                case 11:
                    langId = 1060;
                    break;
                case 12:
                    langId = 2074;
                    break;
                case 13:
                    langId = 1050;
                    break;
                case 14:
                    langId = 1029;
                    break;
                case 15:
                    langId = 1038;
                    break;
                case 16:
                    langId = 2052;
                    break;
                case 17:
                    langId = 1041;
                    break;
                case 18:
                    langId = 1044;
                    break;
                case 19:
                    langId = 1035;
                    break;
                case 20:
                    langId = 1055;
                    break;
                case 21:
                    langId = 1042;
                    break;
                case 22:
                    langId = 1030;
                    break;
                case 23:
                    langId = 1032;
                    break;
                case 24:
                    langId = 2070;
                    break;
                default:
                    langId = 1033;
                    break;
            }

            return langId;
        }

        /// <summary>
        /// Always the same Locator object for the life of the singleton; there is no setter.
        /// </summary>
        public Locator UsbLocator {
            get {
                return usbLocator;
            }
        }

        public Locator CfgLocator {
            get {
                return cfgLocator;
            }
        }

        /// <summary>
        /// The setter raises FileDirtyChanged only on a real change, with this as sender and null
        /// as EventArgs, so handlers must not dereference e. Setting true twice raises the event
        /// once.
        /// </summary>
        public bool FileDirty {
            get {
                return fileDirty;
            }
            set {
                if(fileDirty != value) {
                    fileDirty = value;
                    if(this.fileDirtyChanged != null)
                        this.fileDirtyChanged(this, null);
                }
            }
        }

        public event EventHandler AdvancedFeaturesChanged {
            // Same instance lock as FileDirtyChanged, guarding the read-modify-write of
            // advancedFeaturesChanged.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                advancedFeaturesChanged = (EventHandler)System.Delegate.Combine(advancedFeaturesChanged, value);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                advancedFeaturesChanged = (EventHandler)System.Delegate.Remove(advancedFeaturesChanged, value);
            }
        }

        /// <summary>
        /// Passes its arguments straight through to subscribers. The AdvancedFeatures setter
        /// invokes the delegate itself instead of calling this.
        /// </summary>
        protected void raise_AdvancedFeaturesChanged(object sender, System.EventArgs e) {
            if (advancedFeaturesChanged != null) advancedFeaturesChanged(sender, e);
        }

        private bool advancedFeatures;

        /// <summary>
        /// Raises AdvancedFeaturesChanged only when the stored value flips, again with a null
        /// EventArgs.
        /// </summary>
        public bool AdvancedFeatures {
            get {
                return advancedFeatures;
            }
            set {
                if(advancedFeatures != value) {
                    advancedFeatures = value;
                    if(this.advancedFeaturesChanged != null)
                        this.advancedFeaturesChanged(this, null);
                }
            }
        }

        /// <summary>
        /// With disposing true, a non-null resHandle is handed to FreeLibrary. With disposing false
        /// nothing is released.
        /// </summary>
        protected unsafe virtual void Dispose(bool disposing) {
            void* hLibModule;

            if(disposing) {
                hLibModule = resHandle;
                if(hLibModule != (void*)0)
                    FreeLibrary(hLibModule);
                return;
            }
        }

        /// <summary>
        /// Frees the module handle, then tells the garbage collector not to run a finalizer for
        /// this instance.
        /// </summary>
        public void Dispose() {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }
}
