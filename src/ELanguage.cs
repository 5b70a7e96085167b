/// <summary>
/// Selectable languages; the name goes to Localization, the number is saved.
/// </summary>
public enum ELanguage
{
    English, Vietnamese
}
