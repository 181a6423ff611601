/*
 * Joins two conditions with an operator into a binary tree node. HasPrecedence marks a node that
 * Combine must keep as a unit when it regroups conditions.
 */
namespace kCura.Relativity.Client
{
	using System.Xml.Serialization;
	using System.Runtime.Serialization;
	
	[DataContractAttribute(Namespace="http://services.kcura.com/Relativity.SDK/03/2012/Query")]
	[KnownType(typeof(CompositeConditionEnum))]
	public class CompositeCondition:Condition{

		private Condition _c1;

        private Condition _c2;

		private bool _hasPrecedence;

		private CompositeConditionEnum _operator;

		public CompositeCondition(Condition c1, CompositeConditionEnum op, Condition c2)
		{
			Condition1 = c1;
			Condition2 = c2;
			Operator = op;
		}

		/// <summary>
		/// Attaches left to the leftmost operand of right, walking down Condition1 through
		/// composites that lack precedence. For A op1 (B op2 C), B is detached and Combine(A, op1,
		/// B) yields (A op1 B), which becomes Condition1, giving ((A op1 B) op2 C). The right
		/// composite is changed in place and returned. A plain or precedence-marked right is just
		/// wrapped in a new node.
		/// </summary>
		public static CompositeCondition Combine(Condition left, CompositeConditionEnum op, Condition right)
		{
			var rightAsComposite = right as CompositeCondition;
			if (rightAsComposite == null || rightAsComposite.HasPrecedence)
			{
				return new CompositeCondition(left, op, right);
			}

			var conditionToMove = rightAsComposite.Condition1;
			rightAsComposite.Condition1 = null;
			var combined = Combine(left, op, conditionToMove);
			rightAsComposite.Condition1 = combined;

			return rightAsComposite;
		}

		public CompositeCondition(){}

		[DataMemberAttribute(IsRequired=true)]
		public Condition Condition1 {
			get {
				return _c1;
			}
			set{
				_c1 = value;
			}
		}

		[DataMemberAttribute(IsRequired=true)]
		public Condition Condition2 {
			get {
				return _c2;
			}
			set {
				_c2 = value;
			}
		}

		[DataMemberAttribute(IsRequired=true)]		            
		public CompositeConditionEnum Operator {
			get {
				return _operator;
			}
			set {
				_operator = value;
			}
		}

		/// <summary>
		/// This member is not required, so incoming data may leave it out, in which case it stays
		/// false.
		/// </summary>
		[DataMemberAttribute(IsRequired=false)]		            
		public bool HasPrecedence{
			get {
				return _hasPrecedence;
			}
			set {
				_hasPrecedence = value;
			}
		}
	}
}
#pragma warning restore 1591
