/*
 * A post-execute action that names a target layout by ArtifactID or by name, with a page mode.
 * Each constructor sets one identifier and leaves the other at its default, 0 or null.
 */
namespace kCura.EventHandler.PostExecuteAction
{
	using System.Diagnostics;
	[System.Serializable()]
	public class RedirectToLayout : Base
	{
		private int _LayoutArtifactID;
		public int LayoutArtifactID
		{
			[DebuggerNonUserCode()]
			get { return this._LayoutArtifactID; }
			[DebuggerNonUserCode()]
			set { this._LayoutArtifactID = value; }
		}
		private int _PageMode;
		public int PageMode
		{
			[DebuggerNonUserCode()]
			get { return this._PageMode; }
			[DebuggerNonUserCode()]
			set { this._PageMode = value; }
		}
		private string _Name;
		public string Name
		{
			[DebuggerNonUserCode()]
			get { return this._Name; }
			[DebuggerNonUserCode()]
			set { this._Name = value; }
		}
		public RedirectToLayout(int layoutArtifactID, Helper.PageMode pageMode)
		{
			LayoutArtifactID = layoutArtifactID;
			// Stored as the enum's number, so Helper.PageMode.Edit becomes 2.
			PageMode = (int)pageMode;
		}
		public RedirectToLayout(string layoutName, Helper.PageMode pageMode)
		{
			Name = layoutName;
			PageMode = (int)pageMode;
		}
	}
}
