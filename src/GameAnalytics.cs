/// <summary>
/// Sends a trackEvent name, optionally with a value, as a GameAnalytics design event.
/// </summary>
public class GameAnalytics
{
    public static void Track(TrackEvent trackEvent)
    {
        GA.API.Design.NewEvent(trackEvent.ToString());
    }

    public static void Track(TrackEvent trackEvent, float par)
    {
        GA.API.Design.NewEvent(trackEvent.ToString(), par);
    }
}
