/*
 * Carries the IsUpdated flag that repository updates check before writing an artifact.
 */
namespace kCura.Relativity.Client.DTOs
{
	internal interface IUpdatable
	{
		bool IsUpdated { get; set; }
	}
}
