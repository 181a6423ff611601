/*
 * Condition holding only an integer artifact ID rather than a field identity. The parameterless
 * constructor leaves the ID at 0, which is still written because the member is required.
 */
using System.Runtime.Serialization;

namespace kCura.Relativity.Client
{
    [DataContract(Namespace = "http://services.example/Relativity.SDK/03/2012/Query")]
    public class SavedSearchCondition : Condition
    {
        #region Constructors
        public SavedSearchCondition(int artifactID)
        {
            ArtifactID = artifactID;
        }

        #endregion Constructors

        #region Noarg Constructor
        public SavedSearchCondition()
        {
        }
        #endregion

        [DataMember(IsRequired = true)]
        public int ArtifactID { get; set; }
    }
}
