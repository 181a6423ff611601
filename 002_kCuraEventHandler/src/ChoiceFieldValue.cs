/*
 * Wraps a ChoiceCollection as the value of a choice field. The collection is stored in the base
 * FieldValue's Value and read back with a cast. Every query method forwards to one of the
 * collection's two indexers.
 */
namespace kCura.EventHandler
{
    /// <summary>
    /// Encapsulates field value metadata about a choice field that enables the setting and retrieving of various field value properties.
    /// </summary>
    [System.Serializable()]
    public class ChoiceFieldValue : FieldValue
    {
        #region " Constructors "

        /// <summary>
        /// Initializes a new instance of the ChoiceFieldValue class.
        /// </summary>
        /// <param name="value">The ChoiceCollection that is used in this instance.</param>
        public ChoiceFieldValue(ChoiceCollection value) : base(value)
        {

		}

        #endregion

        /// <summary>
        /// Gets or sets the ChoiceCollection for this field value.
        /// </summary>
        public ChoiceCollection Choices {
            // The cast throws if Value has been set to something other than a ChoiceCollection; a
            // null Value yields null, and every method below then throws on the null collection.
            get { return (ChoiceCollection)this.Value; }
            set { this.Value = value; }
        }

        #region " Public Methods "

        /// <summary>
        /// Indicates if the choice identified by the artifactID has been selected for the ChoiceFieldValue.
        /// </summary>
        /// <param name="artifactID">The artifactID of the choice to check.</param>
        public bool IsChoiceSelected(int artifactID)
        {
            // Membership decides the answer, not the choice's IsSelected flag: any choice present
            // with this ID gives true.
            if (this.Choices[artifactID] == null) {
                return false;
            }
            else {
                return true;
            }
        }


        /// <summary>
        /// Indicates if the choice identified by the name has been selected for the ChoiceFieldValue.
        /// </summary>
        /// <param name="name">The name of the choice to check.</param>
        public bool IsChoiceSelected(string name)
        {
            // Goes through the name indexer, so a name shared by two choices throws instead of
            // returning true.
            if (this.Choices[name] == null) {
                return false;
            }
            else {
                return true;
            }
        }


        /// <summary>
        /// Returns the Choice identified by the artifactID.
        /// </summary>
        /// <param name="artifactID">The artifactID of the choice object.</param>
        public Choice FindChoiceByArtifactID(int artifactID)
        {
            return this.Choices[artifactID];
        }


        /// <summary>
        /// Returns the Choice identified by the name.
        /// </summary>
        /// <param name="name">The name of the choice object.</param>
        public Choice FindChoiceByName(string name)
        {
            // Returns null for a missing name and throws for a duplicated one, exactly as the
            // collection's name indexer does.
            return this.Choices[name];
        }
        #endregion
    }
}
