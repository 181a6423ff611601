/*
 * Install-time state: SetInstallProperties supplies the version strings, dirty flag and
 * application ID that these properties then expose.
 */
namespace kCura.EventHandler
{
	public interface IInstallEventHandlerProperties
	{
		System.Version CurrentVersion { get; }
		System.Version VersionInstalling { get; }
		bool Dirty { get; set; }
		int ApplicationArtifactId { get; set; }
		void SetInstallProperties(string currentVersion, string versionInstalling, bool dirty, int applicationArtifactId);
	}
}
