/// <summary>
/// The member's name is the design event id that GameAnalytics reports.
/// </summary>
public enum TrackEvent
{
    GameStart,
    GameOver
}
