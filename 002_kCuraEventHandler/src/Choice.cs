/*
 * Carries one choice of a field: its artifact ID, display name, a selection flag and an optional
 * nested ChoiceCollection. Instances are stored in a ChoiceCollection and looked up there by ID or
 * by name. After construction, only IsSelected and SubChoices can be changed through their
 * setters.
 */
namespace kCura.EventHandler
{
    /// <summary>
    /// Encapsulates all information about a choice object for a field in Relativity.
    /// </summary>
    [System.Serializable()]
    public class Choice
    {
        #region " Private Variables "

        /// <summary>
        /// Must be unique within a ChoiceCollection: adding a second choice with the same ID throws
        /// there.
        /// </summary>
        private int _artifactID;
        private string _name;
        private bool _selected;
        /// <summary>
        /// Stays null unless the four-argument constructor or the SubChoices setter supplies a
        /// collection.
        /// </summary>
        private ChoiceCollection _subChoices;

        #endregion

        #region " Properties "

        /// <summary>
        /// The unique identifier assigned to the choice object in the Relativity installation.
        /// </summary>
        public int ArtifactID
        {
            get
            {
                return this._artifactID;
            }
        }


        /// <summary>
        /// The display-name of the choice object.
        /// </summary>
        public string Name
        {
            get
            {
                return this._name;
            }
        }


        /// <summary>
        /// Indicates whether or not the choice is selected.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return this._selected;
            }
            set
            {
                this._selected = value;
            }
        }


        /// <summary>
        /// Collection of any subchoices if the choice has subchoices.
        /// </summary>
        [System.Obsolete("This property is not currently used.")]
        public ChoiceCollection SubChoices
        {
            // Reading or setting SubChoices from other code draws an obsolete-member warning at
            // compile time, though both accessors still work.
            get
            {
                return this._subChoices;
            }
            set
            {
                this._subChoices = value;
            }
        }

        #endregion

        #region " Constructors "

        /// <summary>
        /// Initializes a new instance of the Choice class.
        /// </summary>
        /// <param name="artifactID">The unique identifier assigned to the choice object in the Relativity installation.</param>
        /// <param name="name">The display-name of the choice object.</param>
        public Choice(int artifactID, string name)
        {
            // This two-argument form supplies no subchoices, so SubChoices reads back null.
            this._selected = true;
            this._artifactID = artifactID;
            this._name = name;
        }


        /// <summary>
        /// Initializes a new instance of the Choice class.
        /// </summary>
        /// <param name="artifactID">The unique identifier assigned to the choice object in the Relativity installation.</param>
        /// <param name="name">The display-name of the choice object.</param>
        /// <param name="selected">Indicates whether or not the choice is selected.</param>
        /// <param name="subChoices">Collection of any subchoices if the choice has subchoices.</param>
        public Choice(int artifactID, string name, bool selected, ChoiceCollection subChoices)
        {
            this._selected = selected;
            this._artifactID = artifactID;
            // The name is stored unchanged, and ChoiceCollection later uses it as a case-sensitive
            // dictionary key, so a null name makes adding the choice there fail.
            this._name = name;
            // Kept by reference, so later additions to that collection show through SubChoices.
            this._subChoices = subChoices;
        }
        #endregion
    }
}
