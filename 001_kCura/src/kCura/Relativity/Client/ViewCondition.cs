/*
 * Condition holding only an integer artifact ID with no field identity, built the same way as
 * SavedSearchCondition. The parameterless constructor leaves the ID at 0.
 */
using System.Runtime.Serialization;

namespace kCura.Relativity.Client
{
    [DataContract(Namespace = "http://services.example/Relativity.SDK/03/2012/Query")]
    public class ViewCondition : Condition
    {
        #region Constructors
        public ViewCondition(int artifactID)
        {
            ArtifactID = artifactID;
        }

        #endregion Constructors

        #region Noarg Constructor
        public ViewCondition()
        {
        }
        #endregion

        [DataMember(IsRequired = true)]
        public int ArtifactID { get; set; }
    }
}
