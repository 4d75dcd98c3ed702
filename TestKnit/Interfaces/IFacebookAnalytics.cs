/*
 * Contract that logs a single AppEvent value as an analytics event.
 */
namespace TestKnit.Interfaces
{
    public interface IFacebookAnalytics
    {
        void LogEvent(AppEvent eventName);
    }
}
