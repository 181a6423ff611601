/*
 * Console literal that produces a horizontal rule carrying the console separator CSS class.
 */
namespace kCura.EventHandler
{
    /// <summary>
    /// Renders '<HR />' between ConsoleItems
    /// </summary>
    [System.Serializable()]
    public class ConsoleSeparator : ConsoleLiteral
    {
        public ConsoleSeparator() : base(string.Format("<hr class=\"{0}\" />", Constants.ConsoleSeparatorCssClass))
        {

        }
    }
}
