/*
 * Gives each tracking call kind its short identifier string. As consts, these values are inlined
 * into callers at compile time.
 */
namespace Alsanor.Tracking.Constants
{
    public static class CallId
    {
        public const string APP_INSTALL = "apa";
        public const string SESSION_START = "pgr";
        /// <summary>
        /// Most values are short abbreviations, but SESSION_END, EVENT and FUNNEL_STEP use plainer
        /// words. Each string is used as written.
        /// </summary>
        public const string SESSION_END = "send";
        public const string ROUND_START = "sor";
        public const string ROUND_END = "eor";
        public const string EVENT = "event";
        public const string FUNNEL_STEP = "funnel";
        public const string HARD_CURRENCY_TRANSACTION = "hact";
        public const string DERIVED_ATTRIBUTION = "macd";
        public const string SDK_USAGE = "sdkuse";
    }
}
