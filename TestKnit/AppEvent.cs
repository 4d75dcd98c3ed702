/*
 * Names the app events that IFacebookAnalytics.LogEvent can record.
 */
namespace TestKnit
{
    public enum AppEvent
    {
        Purchased,
        InitiatedCheckout,
    }
}
