/*
 * Carries one remote desktop connection's settings: credentials, target server, device
 * redirection, display size and colour depth, and visual options. The constructor sets the values
 * a new entry starts with. Clone gives an independent copy. PerformanceFlags folds the eight
 * visual-option booleans into a single integer, computed from the current values on every read.
 * The type is serializable and is one of the types the favorites loader's binder admits.
 */
using System;
using System.Drawing;

namespace UltraRDP
{
    [Serializable]
    public class RDPHost
    {
        /// <summary>
        /// The string fields other than _Password start as null, because the constructor sets only
        /// the password.
        /// </summary>
        private string _Name;
        private string _UserName;
        private string _Password;
        private string _Domain;
        private string _Server;
        /// <summary>
        /// Every bool field except _SmartSizing and _RedirectClipboard starts false, because the
        /// constructor sets only those two to true.
        /// </summary>
        private bool _RedirectClipboard;
        private bool _RedirectDrives;
        private bool _RedirectPrinters;
        private bool _ConnectToServerConsole;
        private bool _RedirectSmartCards;
        private bool _SmartSizing;
        /// <summary>
        /// DesktopSize and DesktopSizeSliderPosition are stored separately, and neither setter
        /// updates the other.
        /// </summary>
        private Size _DesktopSize;
        private int _DesktopSizeSliderPosition;
        private RedirectSound _RedirectSound;
        private ColorDepthEnum _ColorDepth;
        /// <summary>
        /// The constructor does not set this field, so a new host holds this enum's zero value.
        /// </summary>
        private RedirectKeyboard _RedirectKeyboard;
        private bool _DisableCursorShadow;
        private bool _DisableCursorBlinking;
        private bool _DisableFullWindowDrag;
        private bool _DisableMenuAnimations;
        private bool _DisableTheming;
        private bool _DisableWallPaper;
        private bool _EnableDesktopComposition;
        private bool _EnableFontSmoothing;
        private bool _FullScreen;

        public bool FullScreen
        {
            get { return _FullScreen; }
            set { _FullScreen = value; }
        }

        public bool EnableFontSmoothing
        {
            get { return _EnableFontSmoothing; }
            set { _EnableFontSmoothing = value; }
        }

        public bool EnableDesktopComposition
        {
            get { return _EnableDesktopComposition; }
            set { _EnableDesktopComposition = value; }
        }

        public bool DisableWallPaper
        {
            get { return _DisableWallPaper; }
            set { _DisableWallPaper = value; }
        }

        public bool DisableTheming
        {
            get { return _DisableTheming; }
            set { _DisableTheming = value; }
        }

        public bool DisableMenuAnimations
        {
            get { return _DisableMenuAnimations; }
            set { _DisableMenuAnimations = value; }
        }

        public bool DisableFullWindowDrag
        {
            get { return _DisableFullWindowDrag; }
            set { _DisableFullWindowDrag = value; }
        }

        public bool DisableCursorBlinking
        {
            get { return _DisableCursorBlinking; }
            set { _DisableCursorBlinking = value; }
        }

        public RedirectKeyboard RedirectKeyboard
        {
            get { return _RedirectKeyboard; }
            set { _RedirectKeyboard = value; }
        }

        public RedirectSound RedirectSound
        {
            get { return _RedirectSound; }
            set { _RedirectSound = value; }
        }

        public RDPHost()
        {
            // A new host starts with smart sizing and clipboard redirection on, a 1024x768
            // desktop, the slider at the S1280x1024 position, 16-bit colour, no sound redirection,
            // and an empty rather than null password.
            this._SmartSizing = true;
            this._DesktopSize = new Size(1024, 768);
            this._DesktopSizeSliderPosition = (int)DesktopSizeEnum.S1280x1024;
            this._RedirectClipboard = true;
            this._ColorDepth = ColorDepthEnum.Bit16;
            this._RedirectSound = RedirectSound.None;
            this._Password = String.Empty;
        }

        /// <summary>
        /// Gives a copy with the same settings.
        /// </summary>
        public RDPHost Clone()
        {
            // MemberwiseClone makes a shallow copy. Every field is a string, bool, int, enum or
            // Size, so the clone shares no mutable state, and changing it leaves the original
            // untouched.
            return (RDPHost)MemberwiseClone();
        }

        public int DesktopSizeSliderPosition
        {
            get { return _DesktopSizeSliderPosition; }
            set { _DesktopSizeSliderPosition = value; }
        }

        public Size DesktopSize
        {
            get { return _DesktopSize; }
            set { _DesktopSize = value; }
        }

        public ColorDepthEnum ColorDepth
        {
            get { return _ColorDepth; }
            set { _ColorDepth = value; }
        }

        public bool SmartSizing
        {
            get { return _SmartSizing; }
            set { _SmartSizing = value; }
        }

        public bool RedirectClipboard
        {
            get { return _RedirectClipboard; }
            set { _RedirectClipboard = value; }
        }

        public bool RedirectSmartCards
        {
            get { return _RedirectSmartCards; }
            set { _RedirectSmartCards = value; }
        }

        public bool ConnectToServerConsole
        {
            get { return _ConnectToServerConsole; }
            set { _ConnectToServerConsole = value; }
        }

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public bool RedirectPrinters
        {
            get { return _RedirectPrinters; }
            set { _RedirectPrinters = value; }
        }

        public bool RedirectDrives
        {
            get { return _RedirectDrives; }
            set { _RedirectDrives = value; }
        }

        public string UserName
        {
            get { return _UserName; }
            set { _UserName = value; }
        }

        public string Password
        {
            get { return _Password; }
            set { _Password = value; }
        }

        public string Domain
        {
            get { return _Domain; }
            set { _Domain = value; }
        }

        public string Server
        {
            get { return _Server; }
            set { _Server = value; }
        }

        public bool DisableCursorShadow
        {
            get { return _DisableCursorShadow; }
            set { _DisableCursorShadow = value; }
        }

        /// <summary>
        /// The value is read-only and has no backing field. It is recomputed from the option
        /// properties on each get and is not written when the host is serialized.
        /// </summary>
        public int PerformanceFlags
        {
            get
            {
                // The total starts at zero, so a host with all eight options false yields 0.
                int intPerformanceFlags = 0;
                // Each enabled option adds its PerformanceEnum value once. For example, with only
                // DisableWallPaper and DisableTheming true, the result is
                // TS_PERF_DISABLE_WALLPAPER plus TS_PERF_DISABLE_THEMING. DisableCursorBlinking
                // maps to TS_PERF_DISABLE_CURSORSETTINGS.
                if (DisableCursorShadow) intPerformanceFlags += (int)PerformanceEnum.TS_PERF_DISABLE_CURSOR_SHADOW;
                if (DisableCursorBlinking) intPerformanceFlags += (int)PerformanceEnum.TS_PERF_DISABLE_CURSORSETTINGS;
                if (DisableFullWindowDrag) intPerformanceFlags += (int)PerformanceEnum.TS_PERF_DISABLE_FULLWINDOWDRAG;
                if (DisableMenuAnimations) intPerformanceFlags += (int)PerformanceEnum.TS_PERF_DISABLE_MENUANIMATIONS;
                if (DisableTheming) intPerformanceFlags += (int)PerformanceEnum.TS_PERF_DISABLE_THEMING;
                if (DisableWallPaper) intPerformanceFlags += (int)PerformanceEnum.TS_PERF_DISABLE_WALLPAPER;
                // These last two options turn features on rather than off, yet they add to the
                // same total.
                if (EnableDesktopComposition) intPerformanceFlags += (int)PerformanceEnum.TS_PERF_ENABLE_DESKTOP_COMPOSITION;
                if (EnableFontSmoothing) intPerformanceFlags += (int)PerformanceEnum.TS_PERF_ENABLE_FONT_SMOOTHING;

                return intPerformanceFlags;
            }
        }
    }
}
