/// <summary>
/// Supported languages, ENGLISH at 0 and RUSSIAN at 1, tagged "en" and "ru".
/// </summary>
public enum LocalizationLanguage
{
    [StringValue("en")]
    ENGLISH     = 0,
    [StringValue("ru")]
    RUSSIAN     = 1
}
