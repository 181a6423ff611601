/*
 * CSS class names shared by the console types; ConsoleButton and ConsoleLinkButton swap the
 * enabled and disabled pairs by substring replacement.
 */
namespace kCura.EventHandler
{
	public class Constants
	{

		public const string LinkButtonEnabledCssClass = "consoleLinkEnabled";
		/// <summary>
		/// Has the same value as LinkButtonEnabledCssClass, so a class set from either constant is
		/// recognized when a link is disabled.
		/// </summary>
		public const string LinkButtonCssClass = "consoleLinkEnabled";
		public const string LinkButtonDisabledCssClass = "consoleLinkDisabled";
		public const string LinkButtonSelectedCssClass = "consoleLinkSelected";
		public const string LinkButtonDivCssClass = "consoleLinkDiv";

		public const string EnabledButtonCssClass = "consoleButtonEnabled";
		public const string DisabledButtonCssClass = "consoleButtonDisabled";
		public const string HiddenButtonCssClass = "consoleButtonHide";
		public const string DestructiveButtonCssClass = "consoleButtonDestructive";

		public const string ConsoleHeaderCssClass = "consoleHeader";
		public const string ConsoleSeparatorCssClass = "consoleSeparator";
		public const string ConsoleTitleCssClass = "ConsoleControlTitle";
		public const string ConsoleControlCssClass = "ConsoleControl";
	}
}
