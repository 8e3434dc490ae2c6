using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Texts in Russian and English; any other language gets English. Each text takes the best score as {0}.
/// </summary>
public static class LocalizationService
{
    private static readonly Dictionary<LangKey, string> Russian = new Dictionary<LangKey, string>
    {
        { LangKey.bestScores, "Рекорд: {0}" },
        { LangKey.shareText, "Мой рекорд — {0}! Сможешь побить?" }
    };

    private static readonly Dictionary<LangKey, string> English = new Dictionary<LangKey, string>
    {
        { LangKey.bestScores, "Best: {0}" },
        { LangKey.shareText, "My best score is {0}! Can you beat it?" }
    };

    private static Dictionary<LangKey, string> _texts = English;

    /// <summary>
    /// Takes the name of a SystemLanguage, such as "Russian".
    /// </summary>
    public static void SetLang(string lang)
    {
        _texts = lang == SystemLanguage.Russian.ToString() ? Russian : English;
    }

    public static string Get(LangKey key)
    {
        return _texts[key];
    }
}
