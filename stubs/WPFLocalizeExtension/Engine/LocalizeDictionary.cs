// Stand-in for WPFLocalizeExtension.Engine.LocalizeDictionary (README, "Stand-ins";
// WPFLocalizeExtension is not served): the culture the tray's texts are looked up in.
using System.Globalization;
using System.Threading;

namespace WPFLocalizeExtension.Engine
{
    /// <summary>
    /// The culture in which the user interface's texts are looked up.
    /// </summary>
    public class LocalizeDictionary
    {
        private CultureInfo _culture = CultureInfo.CurrentUICulture;

        /// <summary>
        /// The one dictionary of the process.
        /// </summary>
        public static LocalizeDictionary Instance { get; } = new LocalizeDictionary();

        /// <summary>
        /// The culture of the texts. Setting it makes it the calling thread's culture and UI
        /// culture, so the resources that are read after it (the tray's menu, as it is rebuilt)
        /// come in that language.
        /// </summary>
        public CultureInfo Culture
        {
            get => _culture;
            set
            {
                _culture = value;
                Thread.CurrentThread.CurrentCulture = value;
                Thread.CurrentThread.CurrentUICulture = value;
            }
        }
    }
}
