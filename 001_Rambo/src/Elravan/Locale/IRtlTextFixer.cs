namespace Elravan.Locale
{
    /// <summary>
    /// Turns right-to-left text into the order in which it must be drawn left to right.
    /// </summary>
    public interface IRtlTextFixer
    {
        string Fix(string text);
    }
}
