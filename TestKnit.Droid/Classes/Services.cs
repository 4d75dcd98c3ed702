/*
 * Android analytics services. Facebook logging is a no-op. Every Firebase event goes through one
 * LogEvent that copies string parameters into an Android Bundle. The enum overloads use the enum
 * name as the event id. The single-value overload also uses that name as the parameter key.
 */
using Android.OS;
using Firebase.Analytics;
using Plugin.CurrentActivity;
using System.Collections.Generic;
using TestKnit.Interfaces;

namespace TestKnit.Droid.Classes
{
    public class FacebookAnalytics : IFacebookAnalytics
    {
        public void LogEvent(AppEvent eventName)
        {
            // do nothing
        }
    }
    public class FirebaseAnalyticsService : IFirebaseAnalyticsService
    {
        public void LogEvent(FirebaseEvents eventName) => LogEvent(eventName.ToString(), null);

        public void LogEvent(FirebaseEvents eventName, string paramValue)
        {
            // For example, an event named X with value "v" becomes the bundle entry X = "v".
            var paramDictionary = new Dictionary<string, string>
            {
                { eventName.ToString(), paramValue },
            };
            LogEvent(eventName.ToString(), paramDictionary);
        }

        /// <summary>
        /// The Firebase instance is resolved from the current activity's application context.
        /// </summary>
        public void SetUserId(string userId) => FirebaseAnalytics.GetInstance(CrossCurrentActivity.Current.AppContext).SetUserId(userId);

        public void LogEvent(string eventId, IDictionary<string, string> parameters)
        {
            // Errors from getting the instance or from logging are caught and ignored, so
            // analytics calls never throw to callers.
            try
            {
                var firebase = FirebaseAnalytics.GetInstance(CrossCurrentActivity.Current.AppContext);
                // A null dictionary logs the event with no bundle.
                if (parameters == null)
                    firebase.LogEvent(eventId, null);
                else
                {
                    var bundle = new Bundle();
                    foreach (var item in parameters)
                        bundle.PutString(item.Key, item.Value);
                    firebase.LogEvent(eventId, bundle);
                }
            }
            catch { }
        }
    }
}
