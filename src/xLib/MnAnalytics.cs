/*
 * Configures a GoogleAnalyticsV3 component when this singleton awakes, then lets callers report
 * screens through it. Tracking codes, app name and bundle id, and a composite version string are
 * written onto the component before its GameObject is activated.
 */
using UnityEngine;

namespace xLib
{
    public class MnAnalytics : Singleton<MnAnalytics>
    {
        private string version;
        public GoogleAnalyticsV3 googleAnalytics;
        
        #region Unity Methods
        protected override void Awake()
        {
            base.Awake();
            // Init runs after the base Awake, so the configuration happens as part of the
            // singleton's own startup.
            Init();
        }
        
        #endregion

        #region Methods
        
        private void Init()
        {
            SetIDs();
            SetApp();
            SetVersion();
            // Activation comes last, so the GameObject is switched on only after the tracking
            // codes, app info and version have all been written.
            googleAnalytics.gameObject.SetActive(true);
        }

        /// <summary>
        /// The iOS, Android and other-platform codes all receive the same value, looked up from one
        /// key.
        /// </summary>
        private void SetIDs()
        {
            googleAnalytics.IOSTrackingCode = MnIdPlatform.GetIdPlatform("Google-idAnalytics");
            googleAnalytics.androidTrackingCode = MnIdPlatform.GetIdPlatform("Google-idAnalytics");
            googleAnalytics.otherTrackingCode = MnIdPlatform.GetIdPlatform("Google-idAnalytics");
        }

        private void SetApp()
        {
            googleAnalytics.productName = Application.productName;
            googleAnalytics.bundleIdentifier = Application.bundleIdentifier;
        }

        private void SetVersion()
        {
            string idAppBundle = MnIdPlatform.GetIdPlatform("AppBundleId");
            // For example, Application.version "1.2" on Android gives "<AppBundleId value> - 1.2 -
            // Android". The string is kept in the field, logged, and used as the bundle version.
            version = idAppBundle + " - " + Application.version + " - " + Application.platform;
            Debug.Log(version);
            googleAnalytics.bundleVersion =  version;
        }
        
        #endregion

        #region Public Methods

        /// <summary>
        /// Passes the screen name to the component unchanged.
        /// </summary>
        public void LogScreen(string screenName)
        {
            googleAnalytics.LogScreen(screenName);
        }

        public void LogEvent(string eventName, string parameterName, string parameterValue)
        {
            
        }
        
        public void LogEvent(string eventName, string parameterName, int parameterValue)
        {
        }        
        
        public void LogEvent(string eventName, float parameterName, string parameterValue)
        {
        }
        
        
        public void LogEvent(string eventName, float parameterName, int parameterValue)
        {
        }

        #endregion
    }
}
