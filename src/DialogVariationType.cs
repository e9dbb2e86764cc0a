/// <summary>
/// Variant of a dialog's texts: the string is the suffix of the JSON property ("text" + suffix),
/// and an empty suffix reads the plain property.
/// </summary>
public enum DialogVariationType
{
    [StringValue("")]
    DEFAULT = 0
}
