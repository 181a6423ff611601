/*
 * Link-style console button that uses the link CSS classes, instead of the button classes, for its
 * enabled and disabled states.
 */
namespace kCura.EventHandler
{

    /// <summary>
    /// Represents an HTML 'A' Tag
    /// </summary>
    [System.Serializable()]
    public class ConsoleLinkButton : ConsoleButton
    {

        public ConsoleLinkButton()
        {
            // Overwrites the button class set by the base constructor, so the override below finds
            // a link class to swap.
            this.CssClass= Constants.LinkButtonDisabledCssClass;
        }

        protected override void UpdateCssClassForEnabled(bool isEnabled)
        {
            if (isEnabled) {
                this.CssClass =this.CssClass.Replace(Constants.LinkButtonDisabledCssClass,Constants.LinkButtonEnabledCssClass);
            }
            else {
                this.CssClass =this.CssClass.Replace(Constants.LinkButtonEnabledCssClass,Constants.LinkButtonDisabledCssClass);
            }
        }
    }
}
