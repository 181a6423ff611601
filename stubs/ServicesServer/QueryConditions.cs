// Part of the stand-in for the platform's query service (ISetExecutor): a query's condition
// evaluated on an artifact of the Store. It compares stored values (text, multi-line text, whole
// number, decimal, date, month of a date, yes/no, single and multiple choice, object(s), user,
// file and is-set; "Artifact ID" names the artifact's ID) and joins them with the composite and
// not conditions. Text matches ignore case; Like and Contains match a part of the text. Choices,
// objects and users match by artifact ID, GUID or name, looked up in the workspace (then at the
// instance level). The saved-search, dtSearch, analytics and view conditions and Lucene text
// search need the platform's search engines, which the stand-in does not rebuild: they are
// refused, like any other kind of condition, with the contract's query fault.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Xml.Linq;
using kCura.Relativity.Client;

namespace ServicesServer
{
	public class QueryConditions
	{
		private const string REFUSED = "The services stand-in does not evaluate a {0}: it needs the platform's search engines.";
		private const string NOT_EVALUATED = "The services stand-in does not evaluate a {0}.";

		private static readonly Type[] Evaluated =
		{
			typeof(IsSetCondition), typeof(TextCondition), typeof(MultiLineStringCondition), typeof(UserCondition), typeof(WholeNumberCondition),
			typeof(DecimalCondition), typeof(DateTimeCondition), typeof(MonthOfCondition), typeof(BooleanCondition), typeof(SingleChoiceCondition),
			typeof(MultiChoiceCondition), typeof(ObjectCondition), typeof(ObjectsCondition), typeof(FileCondition)
		};

		private readonly Dictionary<int, StoredArtifact> _workspace;
		private readonly Dictionary<int, StoredArtifact> _instance;

		public QueryConditions(Dictionary<int, StoredArtifact> workspace, Dictionary<int, StoredArtifact> instance)
		{
			_workspace = workspace;
			_instance = instance;
		}

		public static FaultException<QueryFailureException> Fault(string message)
		{
			return new FaultException<QueryFailureException>(new QueryFailureException(message), message);
		}

		/// <summary>
		/// The query fault for a condition that needs the platform's search engines.
		/// </summary>
		public static FaultException<QueryFailureException> Refused(object condition)
		{
			return Fault(string.Format(REFUSED, condition.GetType().Name));
		}

		/// <summary>
		/// Refuses with the query fault a condition tree that holds a condition not evaluated here.
		/// </summary>
		public static void Check(Condition condition)
		{
			CompositeCondition composite = condition as CompositeCondition;
			NotCondition not = condition as NotCondition;
			TextCondition text = condition as TextCondition;
			if (composite != null)
			{
				Check(composite.Condition1);
				Check(composite.Condition2);
			}
			else if (not != null)
			{
				Check(not.Condition1);
			}
			else if (condition is SavedSearchCondition || condition is dtSearchCondition || condition is CASearchCondition || condition is ViewCondition
				|| (text != null && text.Operator == TextConditionEnum.LuceneSearch))
			{
				throw Refused(condition);
			}
			else if (condition != null && !Evaluated.Contains(condition.GetType()))
			{
				throw Fault(string.Format(NOT_EVALUATED, condition.GetType().Name));
			}
		}

		/// <summary>
		/// The stored value of the field named by name, GUID or ID; "Artifact ID" is the artifact's ID.
		/// </summary>
		public static object ValueOf(StoredArtifact artifact, string name, Guid? guid, int? artifactID)
		{
			if (!guid.HasValue && !(artifactID > 0) && string.Equals((name ?? "").Replace(" ", ""), "ArtifactID", StringComparison.OrdinalIgnoreCase))
			{
				return artifact.ArtifactID;
			}
			Field field = artifact.FieldFor(new Field { Name = name, ArtifactGuids = guid.HasValue ? new List<Guid> { guid.Value } : new List<Guid>(), ArtifactID = artifactID ?? 0 });
			return field == null ? null : field.Value;
		}

		/// <summary>
		/// The order of stored values for sorts: null first, then by value, text without case.
		/// </summary>
		public static int Order(object x, object y)
		{
			if (x == null || y == null)
			{
				return (x == null ? 0 : 1) - (y == null ? 0 : 1);
			}
			return x.GetType() == y.GetType() && x is IComparable && !(x is string) ? ((IComparable)x).CompareTo(y) : string.Compare(x.ToString(), y.ToString(), StringComparison.OrdinalIgnoreCase);
		}

		public bool Matches(StoredArtifact artifact, Condition condition)
		{
			CompositeCondition composite = condition as CompositeCondition;
			NotCondition not = condition as NotCondition;
			if (condition == null)
			{
				return true;
			}
			if (composite != null)
			{
				return composite.Operator == CompositeConditionEnum.And
					? Matches(artifact, composite.Condition1) && Matches(artifact, composite.Condition2)
					: Matches(artifact, composite.Condition1) || Matches(artifact, composite.Condition2);
			}
			if (not != null)
			{
				return !Matches(artifact, not.Condition1);
			}
			FieldCondition field = (FieldCondition)condition;
			List<object> items = Items(ValueOf(artifact, field.Field, field.Guid, field.ArtifactID)).Where(i => i != null && !"".Equals(i)).ToList();
			// Every kind but IsSetCondition has an operator; IsSet is one of each's operators.
			object op = field.GetType().GetProperty("Operator") == null ? "IsSet" : field.GetType().GetProperty("Operator").GetValue(field);
			if (op.ToString() == "IsSet")
			{
				return items.Any();
			}
			TextCondition text = condition as TextCondition;
			MultiLineStringCondition lines = condition as MultiLineStringCondition;
			UserCondition user = condition as UserCondition;
			WholeNumberCondition whole = condition as WholeNumberCondition;
			DecimalCondition number = condition as DecimalCondition;
			DateTimeCondition date = condition as DateTimeCondition;
			MonthOfCondition month = condition as MonthOfCondition;
			BooleanCondition yesNo = condition as BooleanCondition;
			SingleChoiceCondition choice = condition as SingleChoiceCondition;
			MultiChoiceCondition choices = condition as MultiChoiceCondition;
			ObjectCondition single = condition as ObjectCondition;
			ObjectsCondition objects = condition as ObjectsCondition;
			if (text != null)
			{
				return Text(items.Select(i => i.ToString()), op.ToString(), text.XmlEncodedValue ? XElement.Parse(text.Value).Elements().Select(e => e.Value) : new[] { text.Value });
			}
			if (lines != null)
			{
				return Text(items.Select(i => i.ToString()), op.ToString(), lines.Value);
			}
			if (user != null)
			{
				return Text(items.SelectMany(Keys), op.ToString(), new[] { user.Value });
			}
			if (whole != null || number != null)
			{
				IEnumerable<decimal> values = whole != null ? whole.Value.Select(v => (decimal)v) : number.Value;
				return Compare(items.Select(i => (IComparable)Convert.ToDecimal(i)), op.ToString(), values.Cast<IComparable>().ToList());
			}
			if (date != null)
			{
				return Compare(items.Select(i => (IComparable)Convert.ToDateTime(i)), op.ToString(), date.Value.Cast<IComparable>().ToList());
			}
			if (month != null)
			{
				return items.Any(i => Convert.ToDateTime(i).Month == (int)month.Value);
			}
			if (yesNo != null)
			{
				return items.Any(i => Convert.ToBoolean(i) == yesNo.Value);
			}
			object listed = choice != null ? choice.Value : choices != null ? choices.Value : single != null ? single.Value : (object)objects.Value;
			return References(items, op.ToString(), ((IEnumerable)listed ?? new object[0]).Cast<object>().Select(v => v.ToString()).ToList());
		}

		/// <summary>
		/// The items of a stored value: the IDs or GUIDs of a multiple value, else the value itself.
		/// </summary>
		private static IEnumerable<object> Items(object value)
		{
			MultiChoiceUpdateValue choices = value as MultiChoiceUpdateValue;
			MultiUpdateValue objects = value as MultiUpdateValue;
			if (value == null)
			{
				return new object[0];
			}
			if (choices != null)
			{
				return (choices.Value ?? new List<int>()).Cast<object>().Concat(choices.ValueAsGuid ?? new List<List<Guid>>());
			}
			if (objects != null)
			{
				return (objects.Value ?? new List<int>()).Cast<object>();
			}
			return value is IEnumerable && !(value is string) && !(value is List<Guid>) ? ((IEnumerable)value).Cast<object>() : new[] { value };
		}

		private static bool Text(IEnumerable<string> stored, string op, IEnumerable<string> values)
		{
			return stored.Any(s => values.Any(v => TextMatches(s, op, v ?? "")));
		}

		private static bool TextMatches(string s, string op, string v)
		{
			switch (op)
			{
				case "EqualTo":
				case "In":
					return string.Equals(s, v, StringComparison.OrdinalIgnoreCase);
				case "Like":
				case "Contains":
					return s.IndexOf(v, StringComparison.OrdinalIgnoreCase) >= 0;
				case "StartsWith":
					return s.StartsWith(v, StringComparison.OrdinalIgnoreCase);
				case "EndsWith":
					return s.EndsWith(v, StringComparison.OrdinalIgnoreCase);
				case "IsLessThan":
					return string.Compare(s, v, StringComparison.OrdinalIgnoreCase) < 0;
				case "IsGreaterThan":
					return string.Compare(s, v, StringComparison.OrdinalIgnoreCase) > 0;
			}
			return false;
		}

		private static bool Compare(IEnumerable<IComparable> stored, string op, List<IComparable> values)
		{
			return stored.Any(s => op == "In" ? values.Any(v => s.CompareTo(v) == 0)
				: op == "Between" ? s.CompareTo(values[0]) >= 0 && s.CompareTo(values[1]) <= 0
				: op == "EqualTo" ? s.CompareTo(values[0]) == 0
				: op == "LessThan" ? s.CompareTo(values[0]) < 0
				: op == "GreaterThan" ? s.CompareTo(values[0]) > 0
				: op == "LessThanEqualTo" ? s.CompareTo(values[0]) <= 0
				: op == "GreaterThanEqualTo" && s.CompareTo(values[0]) >= 0);
		}

		/// <summary>
		/// Choices and objects: any of the listed (AnyOfThese; EqualTo of one object), all of them
		/// (AllOfThese), or exactly them (EqualTo of objects).
		/// </summary>
		private bool References(List<object> items, string op, List<string> listed)
		{
			List<HashSet<string>> keys = items.Select(Keys).ToList();
			bool all = listed.All(v => keys.Any(k => k.Contains(v)));
			return op == "AllOfThese" ? all
				: op == "EqualTo" && items.Count > 1 ? all && keys.All(k => listed.Any(k.Contains))
				: keys.Any(k => listed.Any(k.Contains));
		}

		/// <summary>
		/// The names of a stored choice, object or user: its ID, GUIDs and name, with those of the
		/// artifact they name in the workspace or at the instance level.
		/// </summary>
		private HashSet<string> Keys(object item)
		{
			Choice choice = item as Choice;
			User user = item as User;
			Artifact artifact = item as Artifact;
			int id = item is int ? (int)item : choice != null ? choice.ArtifactID : user != null ? user.ArtifactID : artifact != null ? artifact.ArtifactID : 0;
			List<Guid> guids = item as List<Guid> ?? (choice != null ? choice.ArtifactGuids : artifact != null ? artifact.ArtifactGuids : null) ?? new List<Guid>();
			string name = item as string ?? (choice != null ? choice.Name : user != null ? user.Name : artifact != null ? artifact.Name : null);
			Guid? guid = guids.Any() ? guids.First() : (Guid?)null;
			StoredArtifact found = Store.Find(_workspace, id, guid) ?? Store.Find(_instance, id, guid);
			HashSet<string> keys = new HashSet<string>(guids.Select(g => g.ToString()), StringComparer.OrdinalIgnoreCase) { name ?? "" };
			if (id > 0)
			{
				keys.Add(id.ToString());
			}
			if (found != null)
			{
				keys.UnionWith(found.Guids.Select(g => g.ToString()).Concat(new[] { found.ArtifactID.ToString(), found.Name ?? "" }));
			}
			keys.Remove("");
			return keys;
		}
	}
}
