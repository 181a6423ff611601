/*
 * Describes one artifact as event-handler code sees it: its ID, optional parent ID, type ID and
 * type name, whether it is new, and its field data. The constructor fixes every value and
 * getter-only properties read them back. Callers that need other values must build a new Artifact
 * rather than modify this one.
 */
namespace kCura.EventHandler
{
    /// <summary>
    /// Represents an instance of an Artifact.
    /// </summary>
    [System.Serializable()]
    public class Artifact
    {
        #region " Private Variables "

        private int _artifactID;
        /// <summary>
        /// Nullable so that an artifact with no parent can be told apart from one whose parent ID
        /// is 0.
        /// </summary>
        private int? _parentArtifactID;
        private int _artifactTypeID;
        private string _artifactTypeName;
        private bool _isNew;
        /// <summary>
        /// Stored as passed to the constructor and null if the caller passes null; the Artifact
        /// itself never builds or checks it.
        /// </summary>
        private FieldCollection _fields;

        #endregion

        #region " Properties "

        /// <summary>
        /// The ArtifactID of the Artifact.
        /// </summary>
        public int ArtifactID
        {
            get
            {
                return this._artifactID;
            }
        }


        /// <summary>
        /// The ParentArtifactID of the Artifact. Will be null if the Artifact has no parent.
        /// </summary>
        public int? ParentArtifactID
        {
            get
            {
                return this._parentArtifactID;
            }
        }


        /// <summary>
        /// The ArtifactTypeID of the Artifact.
        /// </summary>
        public int ArtifactTypeID
        {
            get
            {
                return this._artifactTypeID;
            }
        }


        /// <summary>
        /// Reports the flag given to the constructor; the Artifact does not work it out from the ID
        /// or any other value.
        /// </summary>
        public bool IsNew
        {
            get
            {
                return this._isNew;
            }
        }


        /// <summary>
        /// The field data corresponding to the artifact schema information for this ArtifactType.
        /// </summary>
        public FieldCollection Fields
        {
            get
            {
                return this._fields;
            }
        }

        public string ArtifactTypeName
        {
            get
            {
                return this._artifactTypeName;
            }
        }

        #endregion

        #region " Constructors "

        /// <summary>
        /// Initializes a new instance of the Artifact class.
        /// </summary>
        /// <param name="artifactID">The ArtifactID of the Artifact to be created.</param>
        /// <param name="parentArtifactID">The ParentArtifactID of the Artifact to be created.</param>
        /// <param name="artifactTypeID">The ArtifactTypeID of the Artifact to be created.</param>
        public Artifact(int artifactID, int? parentArtifactID, int artifactTypeID, string artifactTypeName, bool isNew, FieldCollection fields)
        {
            // No argument is checked or normalized.
            this._artifactID = artifactID;
            this._parentArtifactID = parentArtifactID;
            this._artifactTypeID = artifactTypeID;
            this._artifactTypeName = artifactTypeName;
            this._isNew = isNew;
            this._fields = fields;
        }

        #endregion
    }
}
