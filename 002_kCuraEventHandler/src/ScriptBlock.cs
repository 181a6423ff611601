/*
 * A plain holder that pairs a key with script text; both stay null until assigned.
 */
namespace kCura.EventHandler
{
	[System.Serializable]
	public class ScriptBlock
	{
		private string _key;
		public string Key
		{
			get
			{
				return _key;
			}
			set
			{
				_key = value;
			}
		}
		private string _script;
		public string Script
		{
			get
			{
				return _script;
			}
			set
			{
				_script = value;
			}
		}
	}
}
