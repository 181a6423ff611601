/*
 * An immutable pair of a layout's ArtifactID and name, both set only by the constructor.
 */
namespace kCura.EventHandler
{
	[System.Serializable]
	public class Layout
	{
		#region Members
		private string _name;
		private int _artifactID;
		#endregion
		#region Public Properties
		public string Name
		{
			get { return _name; }
		}
		public int ArtifactID
		{
			get { return _artifactID; }
		}
		#endregion
		public Layout(int artifactID, string name)
		{
			_artifactID = artifactID;
			_name = name;
		}
	}
}
