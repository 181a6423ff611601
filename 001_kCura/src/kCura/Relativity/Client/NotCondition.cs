/*
 * Condition that wraps a single inner Condition, held in the required Condition1 member. The
 * parameterless constructor leaves it null.
 */
using System.Runtime.Serialization;

namespace kCura.Relativity.Client
{
    [DataContract(Namespace = "http://services.example/Relativity.SDK/03/2012/Query")]
    public class NotCondition : Condition
    {
        public NotCondition(Condition c1)
        {
            Condition1 = c1;
        }

        public NotCondition()
        {
        }

        [DataMember(IsRequired = true)]
        public Condition Condition1 { get; set; }
    }
}
