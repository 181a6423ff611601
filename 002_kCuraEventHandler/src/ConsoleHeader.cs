/*
 * Console literal that wraps the title in a div with the header CSS class, padding it with single
 * spaces.
 */
namespace kCura.EventHandler
{
    /// <summary>
    /// Adds text with a certain style that looks suitable for a table row header.
    /// </summary>
    [System.Serializable()]
    public class ConsoleHeader : ConsoleLiteral
    {

        public ConsoleHeader(string title):base(string.Format("<div class=\"{0}\"> {1} </div>", Constants.ConsoleHeaderCssClass, title))
        {
        }
    }
}
