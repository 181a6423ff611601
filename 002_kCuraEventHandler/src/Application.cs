/*
 * Holds an application object's artifact ID, UNC installation path and URL. The constructor sets
 * all three once, and read-only properties expose them, so an instance never changes after it is
 * created.
 */
namespace kCura.EventHandler
{
    /// <summary>
    /// Encapsulates metadata about an application object.
    /// </summary>
    [System.Serializable()]
    public class Application
    {
        #region " Private Variables "

        /// <summary>
        /// None of these fields has a setter, so the only way to get different values is to build a
        /// new Application.
        /// </summary>
        private int _artifactID;
        private string _applicationPath;
        private string _applicationUrl;

        #endregion

        #region " Properties "

        /// <summary>
        /// The unique identifier assigned to the application object in the Relativity installation.
        /// </summary>
        public int ArtifactID
        {
            get
            {
                return this._artifactID;
            }
        }


        /// <summary>
        /// The UNC path to the application installation.
        /// </summary>
        public string ApplicationPath
        {
            get
            {
                return this._applicationPath;
            }
        }


        /// <summary>
        /// The URL path to the application installation.
        /// </summary>
        public string ApplicationUrl
        {
            get
            {
                return this._applicationUrl;
            }
        }

        #endregion

        #region " Constructors "

        /// <summary>
        /// Initializes a new instance of the Application class.
        /// </summary>
        /// <param name="artifactID">The unique identifier assigned to the application object in the Relativity installation.</param>
        /// <param name="applicationPath">The UNC path to the application installation.</param>
        /// <param name="applicationUrl">The URL path to the application installation.</param>
        public Application(int artifactID, string applicationPath, string applicationUrl)
        {
            // Arguments are stored exactly as passed, with no validation: a null path or URL, or
            // an artifact ID of 0, is kept and returned by the properties.
            this._artifactID = artifactID;
            this._applicationPath = applicationPath;
            this._applicationUrl = applicationUrl;
        }

        #endregion
    }
}
