// Stand-in for the platform's configuration assembly (namespace kCura.Config): a named section of
// the application's .config file, declared as a DictionarySectionHandler section.
using System.Collections;
using System.Configuration;

namespace kCura.Config
{
	public static class Manager
	{
		public static IDictionary GetConfig(string section)
		{
			return (IDictionary)ConfigurationManager.GetSection(section);
		}
	}
}
