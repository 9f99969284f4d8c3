/*
 * Holds process-wide static switches: a fixed trial flag and its negation, two settable edition
 * flags, and a short-trial flag read once from the UI language.
 */
using System.Threading;

namespace SelroLia.Licensing.Common.Utils
{
    public class CurrentThreadCountrySpecifics
    {
        public static bool IsTrialDisabled { get; } = true;
        /// <summary>
        /// Static initializers run in declaration order, so IsTrialDisabled must stay above this
        /// line, or this would read its default false.
        /// </summary>
        public static bool IsTrialEnabled { get; } = !IsTrialDisabled;

        public static bool IsJalratixCad
        {
            get => _isJalratixCad;
            set => _isJalratixCad = value;
        }

        public static bool IsInCad
        {
            get => _isInCad;
            set => _isInCad = value;
        }

        private static string UiLang { get; } = Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;

        private static readonly string Russian = "ru";
        public static bool IsShortTrialRoutine { get; } = UiLang == Russian;

        private static bool _isJalratixCad = false;
        private static bool _isInCad = false;
    }
}
