namespace kCura.Relativity.Client
{
	using System.Runtime.Serialization;

	/// <summary>
	/// Indicates the different types of commands in the Relativity API.
	/// </summary>
	[DataContract(Namespace = "http://services.kcura.com/Relativity.SDK/03/2012")]
	[KnownType(typeof(CreateCommand))]
	[KnownType(typeof(UpdateCommand))]
	[KnownType(typeof(DeleteCommand))]
	[KnownType(typeof(MassEditCommand))]
	[KnownType(typeof(MassCreateCommand))]
	public class Command
	{
		#region " Constructors "

		/// <summary>
		/// Initializes a new instance of the <see cref="Command" /> class.
		/// </summary>
		public Command()
		{
		}

		#endregion
	}
}
