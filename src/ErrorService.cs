/*
 * Connects ErrorAnalytics to the game. Init registers HandleException as the exception callback
 * and this singleton as the parsed-exception updater. Each exception is checked against the
 * ErrorWhitelistConfig from the config service. Every exception leaves a breadcrumb, but only
 * non-whitelisted ones record a crash in local history and open the error overlay.
 * UpdateParsedException attaches tracking parameters and a whitelist flag to the exception's
 * metadata.
 */
using System.Text;
using Alsanor.Services.ErrorAnalytics;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles
{
    public class ErrorService : IParsedExceptionUpdater
    {
        private static ErrorService _instance;

        public static ErrorService Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ErrorService();
                }
                return _instance;
            }
        }

        public void Init()
        {
            ErrorAnalytics.Init((int) SbsEnvironment.CurrentEnvironment, 50, false);
            ErrorAnalytics.SetExceptionCallback(HandleException);
            ErrorAnalytics.SetParsedExceptionUpdater(this);
            SBDebug.AddBreadcrumb("Setup ErrorAnalytics");
        }

        public void UpdateParsedException(ParsedException parsedException)
        {
            // The metadata is left untouched when the services holder or its tracking service is
            // missing.
            var applicationServiceHolder = ApplicationServicesHolder.FindInstance();
            if (applicationServiceHolder != null)
            {
                var trackingService = applicationServiceHolder.TrackingService;
                if( trackingService != null)
                {
                    if (parsedException.meta == null)
                    {
                        parsedException.meta = new System.Collections.Generic.Dictionary<string, object>();
                    }
                    trackingService.AddAllParametersToExternalTrackingCall(parsedException.meta);
                    var isExceptionWhitelisted = IsExceptionWhitelisted(parsedException);
                    parsedException.meta["whitelisted"] = isExceptionWhitelisted ? 1 : 0;
                }
            }
        }

        public void HandleException(ParsedException exception)
        {
            var isWhitelisted = IsExceptionWhitelisted(exception);
            AddBreadcrumbForException(exception, isWhitelisted);
            if (!isWhitelisted)
            {
                // The crash is saved to local history before the overlay is requested.
                LocalHistory.Instance.OnCrash();
                LocalHistory.Save();
                ErrorOverlay.ShowException(exception);
            }
        }

        private bool IsExceptionWhitelisted(ParsedException exception)
        {
            // If the services holder, the config service or the whitelist config is missing, the
            // result stays false. The exception is then treated as not whitelisted and shows the
            // overlay.
            bool isWhitelisted = false;
            var applicationServiceHolder = ApplicationServicesHolder.FindInstance();
            if (applicationServiceHolder != null)
            {
                var configService = applicationServiceHolder.ConfigService;
                if (configService != null)
                {
                    var errorWhitelist = configService.GetConfig<ErrorWhitelistConfig>();
                    if (errorWhitelist != null)
                    {
                        isWhitelisted = errorWhitelist.IsErrorWhitelisted(exception);
                    }
                }
            }
            return isWhitelisted;
        }

        private void AddBreadcrumbForException(ParsedException exception, bool isWhitelisted)
        {
            var sb = new StringBuilder();
            sb.Append("ERR");
            if (isWhitelisted)
            {
                sb.Append("(white)");
            }
            sb.Append(" : ");
            sb.Append(exception.errorClass);
            // The message is cut to its first 40 characters and appended right after the class
            // name. A whitelisted error therefore reads "ERR(white) : ", followed by the class and
            // the message.
            if (exception.errorMessage.Length > 40) {
                sb.Append(exception.errorMessage.Substring(0, 40));
            } else {
                sb.Append(exception.errorMessage);
            }
            SBDebug.AddBreadcrumb(sb.ToString());
        }
    }
}
