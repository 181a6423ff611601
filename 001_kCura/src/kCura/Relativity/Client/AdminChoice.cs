/*
 * Names the admin choice categories that GetAdminChoiceTypes uses as dictionary keys; each member
 * serializes by name.
 */
namespace kCura.Relativity.Client
{
	using System.Runtime.Serialization;

	public enum AdminChoice
	{
		[EnumMember]
		CaseStatus,
		[EnumMember]
		ClientStatus,
		[EnumMember]
		dtSearchIndexShareLocation,
		[EnumMember]
		FileLocation,
		[EnumMember]
		MatterStatus,
		[EnumMember]
		ProcessingSourceLocation,
		[EnumMember]
		UserType
	}
}
