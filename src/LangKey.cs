/// <summary>
/// Keys of the localized texts, looked up in LocalizationService's tables.
/// </summary>
public enum LangKey
{
    bestScores,
    shareText
}
