/*
 * Collects what a custom page's console shows: a title, bottom buttons, a body list of console
 * items, raw HTML blocks and named script blocks. The link methods build the body by appending
 * literal div markup around link buttons, so the order of calls is the order of rendering. The
 * constructor prepares only the script table and the HTML block list. Items is created lazily by
 * the link methods, and ButtonList stays null until it is assigned.
 */
using kCura.EventHandler.CustomAttributes;
using System.Collections.Generic;
using System.Diagnostics;
using System;
namespace kCura.EventHandler
{
    /// <summary>
    /// The console to which the user has choices to interact
    /// </summary>
    [System.Serializable()]
    public class Console
    {
        #region " Private Variables "
        private string _title;
        private List<ConsoleButton> _consoleButtonList;
        /// <summary>
        /// Keys are stored lowercased, which makes script names case-insensitive; values are never
        /// null or empty.
        /// </summary>
        private Dictionary<string, string> _scriptBlockTable;
        /// <summary>
        /// Becomes both the Name and the DisplayText of the link built by AddRefreshLinkToConsole,
        /// so a clicked button's Name can be compared with it.
        /// </summary>
        public const string RefreshButtonName = "Refresh Page";
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<IConsoleItem> _Items;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<string> _HTMLBlocks;
        #endregion

        #region " Public Properties "

        /// <summary>
        /// Console's title
        /// </summary>
        public string Title {
            get { return this._title; }
            set { this._title = value; }
        }


        /// <summary>
        /// Collection of ConsoleButtons that go on the bottom of the console page
        /// </summary>
        public List<ConsoleButton> ButtonList {
            get { return this._consoleButtonList; }
            set { this._consoleButtonList = value; }
        }


        /// <summary>
        /// Collection of ConsoleItems that get rendered on the Console's body
        /// </summary>
        public List<IConsoleItem> Items {
            [DebuggerNonUserCode()]
            get { return this._Items; }
            [DebuggerNonUserCode()]
            set { this._Items = value; }
        }


        /// <summary>
        /// Adds a script block to the dictionary of script blocks.
        /// </summary>
        /// <param name="key">String - the name of the script block to add.</param>
        /// <param name="script">String - the script block to add.</param>
        public void AddScriptBlock(string key, string script)
        {
            // Both checks reject null and empty strings, but whitespace-only values pass.
            if (string.IsNullOrEmpty(key))
                throw new Exception("key cannot be null or empty");
            if (string.IsNullOrEmpty(script))
                throw new Exception("script cannot be null or empty");
            // Lowercasing before the duplicate check means Init and INIT collide, and the second
            // call throws.
            key = key.ToLower();
            if (this._scriptBlockTable.ContainsKey(key))
                throw new Exception("key already registered as a script block");
            this._scriptBlockTable[key] = script;
        }


        /// <summary>
        /// Retrieves the list of ScriptBlocks stored in the dictionary _scriptBlockTable.
        /// </summary>
        public List<ScriptBlock> ScriptBlocks {
            // Builds fresh ScriptBlock objects on every read, so editing the returned list or its
            // items does not change the registered scripts.
            get {
                List<ScriptBlock> returnList = new List<ScriptBlock>();
                foreach (string key in this._scriptBlockTable.Keys) {
                    ScriptBlock scriptBlock = new ScriptBlock();
                    scriptBlock.Key = key;
                    scriptBlock.Script = this._scriptBlockTable[key];
                    returnList.Add(scriptBlock);
                }
                return returnList;
            }
        }

        public List<string> HTMLBlocks {
            [DebuggerNonUserCode()]
            get { return _HTMLBlocks; }
            [DebuggerNonUserCode()]
            set { _HTMLBlocks = value; }
        }
        #endregion

        #region " Public Functions "

        /// <summary>
        /// Add an array of ConsoleLinkButtons to the console.
        /// </summary>
        /// <param name="links">
        /// Collection of ConsoleLinkButtons to add to the Console
        /// </param>
        public void AddLinksToConsole(IEnumerable<ConsoleLinkButton> links)
        {
            if (this.Items == null) {
                this.Items = new List<IConsoleItem>();
            }
            // Adds an opening div, each link, then the closing div as separate items; an empty
            // sequence still adds the empty div pair.
            this.Items.Add(new ConsoleLiteral(string.Format("<div class=\"{0}\">", Constants.LinkButtonDivCssClass)));
            foreach (ConsoleLinkButton link in links) {
                this.Items.Add(link);
            }
            this.Items.Add(new ConsoleLiteral("</div>"));
        }


        /// <summary>
        /// Add a default refresh link to the console.
        /// </summary>
        public ConsoleLinkButton AddRefreshLinkToConsole()
        {
            if (this.Items == null) {
                this.Items = new List<IConsoleItem>();
            }
            // A separator always comes before the refresh link, so calling this twice adds two
            // separators and two refresh links.
            this.Items.Add(new ConsoleSeparator());
            ConsoleLinkButton refreshButton = new ConsoleLinkButton();
            refreshButton.RaisesPostBack = true;
            refreshButton.DisplayText = RefreshButtonName;
            refreshButton.Name = RefreshButtonName;
            // Starts with the disabled link class while Enabled is false; setting Enabled to true
            // on the returned button swaps the class to consoleLinkEnabled.
            refreshButton.CssClass = Constants.LinkButtonDisabledCssClass;

            List<ConsoleLinkButton> l = new List<ConsoleLinkButton>();
            l.Add(refreshButton);
            AddLinksToConsole(l);
            return refreshButton;
        }
        #endregion

        #region " Constructors "

        /// <summary>
        /// Initializes a new instance of the Console class.
        /// </summary>
        public Console()
        {
            // Items is left null here, so code that reads Items before any add method must handle
            // null.
            this._scriptBlockTable = new Dictionary<string, string>();
            this.HTMLBlocks = new List<string>();
        }
        #endregion
    }
}
