/*
 * Groups the enums for handler kinds and page modes; their explicit numbers matter where code
 * casts them to int, as RedirectToLayout does.
 */
namespace kCura.EventHandler
{
	public class Helper
	{
		public enum EventHandlerType
		{
			PreSave = 1,
			PostSave = 2,
			PreDelete = 3,
			Console = 4,
			PreLoad = 5,
			PreCascadeDelete = 6,
			PreInstall = 7,
			PostInstall = 8,
			RunOncePreInstall = 9,
			RunOncePostInstall = 10
		}
		public enum PageMode
		{
			Unknown = 0,
			View = 1,
			Edit = 2,
			List = 3
		}
	}
}
