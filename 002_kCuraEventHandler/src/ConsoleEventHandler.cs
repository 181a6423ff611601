/*
 * Abstract base for a handler tied to a custom page's console. Subclasses build the Console in
 * GetConsole for the page stage named by PageEvent and react to clicks in OnButtonClick. They list
 * the fields they need through RequiredFields.
 */
namespace kCura.EventHandler
{
    /// <summary>
    /// Base defined event hander base for console object that is tied to a CUSTOM PAGE
    /// </summary>
    [System.Serializable()]
    public abstract class ConsoleEventHandler : EventHandlerBase, IRequiredFields
    {
        private DatabaseConnection _databaseConnection;
        private DatabaseConnection _masterDatabaseConnection;
        #region " Public Properties "

        /// <summary>
        /// Get the console object for initialize page
        /// </summary>
        public abstract Console GetConsole(PageEvent pageEvent);

        /// <summary>
        /// Invoked by the custom page when a button is clicked 
        /// </summary>
        public abstract void OnButtonClick(ConsoleButton consoleButton);

        /// <summary>
        /// Only two stages exist, so GetConsole is called with either Load or PreRender.
        /// </summary>
        public enum PageEvent
        {
            Load,
            PreRender,
        }
        #endregion

        #region " IRequiredFields Implementation "

        /// <summary>
        /// Implements the retrieval of all required field dependencies for the event handler.
        /// </summary>
        /// <returns>Instance of field collection desired for this event handler.</returns>
        public abstract global::kCura.EventHandler.FieldCollection RequiredFields { get; }
        #endregion

    }
}
