namespace ixvoTra.Common
{
    /// <summary>
    /// An item that the suggestion controls show by its display text, with a description for the
    /// hover tip.
    /// </summary>
    public interface ITextFormat
    {
        string GetDisplayText();
        string GetDescription();
    }
}
