/*
 * Describes a console button: its name, display text, tooltip, inline style, client-side click
 * script and whether it posts back. CssClass and Enabled are linked. The constructor starts with
 * the disabled button class and Enabled set to false. Changing Enabled rewrites the class by text
 * replacement, through a virtual hook that link buttons override.
 */
namespace kCura.EventHandler
{
    /// <summary>
    /// Represents a base console button eventhandler.
    /// </summary>
    [System.Serializable()]
    public class ConsoleButton : IConsoleItem
    {

        #region " Private Variables "

        private string _name;
        private string _cssClass;
        private bool _enabled;
        private string _toolTip;
        private bool _raisesPostBack;
        private string _onClickEvent;
        private string _displayText;
        private string _styleAttribute;

        #endregion

        #region " Public Properties "

        /// <summary>
        /// Unique reference to be used if not using ArtifactID.
        /// </summary>
        public string Name {
            get { return this._name; }
            set { this._name = value; }
        }

        /// <summary>
        /// Css for button
        /// </summary>
        public string CssClass {
            get { return this._cssClass; }
            set { this._cssClass = value; }
        }


        /// <summary>
        /// Properly manipulates CSS class on set.
        /// </summary>
        public bool Enabled {
            get { return this._enabled; }
            // The hook runs only when the value changes, so setting Enabled to its current value
            // leaves CssClass alone; the field itself is updated after the hook runs.
            set {
                if (value != this._enabled) {
                    this.UpdateCssClassForEnabled(value);
                }
                this._enabled = value;
            }
        }


        /// <summary>
        /// Tool tip for title of button
        /// </summary>
        public string ToolTip {
            get { return this._toolTip; }
            set { this._toolTip = value; }
        }


        /// <summary>
        /// True to raise the original page's event handler
        /// </summary>
        public bool RaisesPostBack {
            // Defaults to false, since nothing in this class sets it.
            get { return this._raisesPostBack; }
            set { this._raisesPostBack = value; }
        }

        /// <summary>
        /// Raw client-side javascript that executes on the client on a user-click. If this is not empty, the onClickEvent
        /// will execute in addition to the server side button. if the RaisesPostback property is false, no server code will execute on a button click.
        /// </summary>
        public string OnClickEvent {
            get { return this._onClickEvent; }
            set { this._onClickEvent = value; }
        }

        /// <summary>
        /// Text to be displayed on the button.
        /// </summary>
        public string DisplayText {
            get { return this._displayText; }
            set { this._displayText = value; }
        }


        public string StyleAttribute {
            get { return this._styleAttribute; }
            set { this._styleAttribute = value; }
        }
        #endregion

        #region " Constructors "

        /// <summary>
        /// Initializes a new instance of the ConsoleButton class
        /// </summary>
        public ConsoleButton()
        {
            // Matches the default Enabled value of false, so the class and the flag agree from the
            // start.
            this.CssClass = Constants.DisabledButtonCssClass;
        }
        #endregion

        /// <summary>
        /// Replaces the class name as a substring and keeps any other classes:
        /// consoleButtonDisabled wide becomes consoleButtonEnabled wide. If CssClass holds neither
        /// name, it is left unchanged. A null CssClass makes Replace throw, so CssClass must not be
        /// null when Enabled changes.
        /// </summary>
        protected virtual void UpdateCssClassForEnabled(bool isEnabled)
        {
            if (isEnabled) {
                this.CssClass=this.CssClass.Replace(Constants.DisabledButtonCssClass, Constants.EnabledButtonCssClass);
            }
            else {
                this.CssClass=this.CssClass.Replace(Constants.EnabledButtonCssClass ,Constants.DisabledButtonCssClass );
            }
        }
    }
}
