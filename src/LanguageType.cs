/// <summary>
/// Languages of the text table. The setting panel's language buttons are named after these members.
/// </summary>
public enum LanguageType
{
    ENGLISH,
    TRADITIONCN,
    JAPAN,
    KOREA,
    THAI,
    VIETNAMESE,
    FRENCH,
    PORTUGUESE,
}
