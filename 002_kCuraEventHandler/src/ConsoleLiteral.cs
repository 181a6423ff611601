/*
 * Console item that renders exactly the HTML string it was given, unchanged; the separator, header
 * and link-div markup are all built on it.
 */
namespace kCura.EventHandler
{
    /// <summary>
    /// Represents control that accepts raw HTML
    /// </summary>
    [System.Serializable()]
    public class ConsoleLiteral : IConsoleElement
    {
        private string _htmlLiteral;
        public ConsoleLiteral(string htmlLiteral)
        {
            _htmlLiteral = htmlLiteral;
        }

        public string ToHTML()
        {
            return _htmlLiteral;
        }
    }
}
