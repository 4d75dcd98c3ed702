/*
 * Logs analytics events by FirebaseEvents value, optionally with one string parameter, or by event
 * id with a dictionary of string parameters.
 */
using System.Collections.Generic;

namespace TestKnit.Interfaces
{
    public interface IFirebaseAnalyticsService
    {
        void LogEvent(FirebaseEvents eventName);

        void LogEvent(FirebaseEvents eventName, string paramValue);

        void LogEvent(string eventId, IDictionary<string, string> parameters);
    }
}
