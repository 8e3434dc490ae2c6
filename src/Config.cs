/*
 * Holds game tuning values: defaults set in the static constructor, overridden from the Parse
 * remote config on Load, plus rules that map points and remaining time to symbol durations.
 */
using System;
using Parse;
using UnityEngine;

public class Config
{
    public const int StartTime = 15;

    static Config()
    {
        VerseFinishedBonus = 5f;
        AdsCount = 5;
        AdsDisabled = false;
    }
    
    public static void Load()
    {
        UpdateFromConfigFile();

        // Cached values apply at once; once the async fetch succeeds they are reapplied from the
        // refreshed CurrentConfig.
        ParseConfig.GetAsync().ContinueWith(r =>
        {
            if (r.IsCompleted && !r.IsFaulted && !r.IsCanceled)
            {
                UpdateFromConfigFile();
                Debug.Log("Config file loaded!");
            }
        });
    }

    static void UpdateFromConfigFile()
    {
        var config = ParseConfig.CurrentConfig;
        if (config != null)
        {
            // If a read throws, the remaining keys are skipped and keep their previous values.
            try
            {
                AdsDisabled = config.Get<bool>("AdsDisabled");
                AdsCount = config.Get<int>("AdsCount");
                VerseFinishedBonus = config.Get<float>("VerseFinishedBonus");
            }
            catch (Exception)
            {
                //do nothing
            }
        }
    }

    public static bool AdsDisabled { get; private set; }
    public static int AdsCount { get; private set; }
    public static float VerseFinishedBonus { get; private set; }

    public static float GetTrueSymbolTime(int points)
    {
        // Thresholds are strict: 101 points gives 0.3, exactly 100 gives 0.5.
        if (points > 100) return 0.3f;
        if (points > 50) return 0.5f;
        return 0.8f;
    }

    public static float GetFalseSymbolTime(float remainTime)
    {
        if (remainTime <= 0) return 0;
        if (remainTime > 10) return 3;
        if (remainTime > 5) return 2;
        if (remainTime > 1) return 1;
        return 0.5f;
    }
}
