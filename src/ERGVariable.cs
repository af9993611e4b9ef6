namespace GarvoVo.RaltaLor.CDGameDotErg
{
    /// <summary>
    /// Base for one setting in the settings file: a category and name plus the on-screen controls
    /// kept in step with its value. Subclasses supply the value type, the control type and the
    /// script formatting.
    /// </summary>
    public class ERGVariable
    {
        protected string _Category;
        protected string _Name;

        protected System.Windows.Forms.Control[] _BoundControls;

        public string Category
        {
            get { return this._Category; }
        }

        public string Name
        {
            get { return this._Name; }
        }

        public ERGVariable(string category, string name, System.Windows.Forms.Control boundControl)
        {
            this._Category = category;
            this._Name = name;

            // BindControls is virtual, so a subclass override runs here before the subclass
            // constructor body has set its own value fields.
            this.BindControls(new System.Windows.Forms.Control[] { boundControl });
        }

        public virtual void BindControls(System.Windows.Forms.Control[] boundControls)
        {
            this._BoundControls = boundControls;
            this.UpdateBoundControls();
        }

        /// <summary>
        /// Returns the fully qualified name of the variable.
        /// Uses quotes if the name contains unsupported characters.
        /// </summary>
        public string GetFullName()
        {
            System.Text.StringBuilder name = new System.Text.StringBuilder();
            // An empty category gives a bare name with no leading backslash.
            if (this._Category != "")
            {
                name.Append(this._Category + "\\");
            }
            name.Append(this._Name);

            string variableName = name.ToString();

            // Any character outside ASCII letters and digits triggers quoting, including the
            // backslash added for a category, so "Video\Width" becomes "\"Video\\Width\"" while
            // "Width" stays bare.
            System.Text.RegularExpressions.Regex unsafeCharacter =
                new System.Text.RegularExpressions.Regex("[^a-zA-Z0-9]");

            if (unsafeCharacter.Match(variableName).Success)
            {
                variableName = "\"" + variableName + "\"";
            }

            return variableName;
        }

        /// <summary>
        /// Returns the value of the variable, formatted 
        /// in a content script Statement.
        /// </summary>
        public virtual string GetValue()
        {
            // Default for a variable with no typed value; subclasses override this.
            return "null";
        }

        /// <summary>
        /// Sets the value from the string passed.
        /// </summary>
        /// <param name="newValue">The string that the value should be determined from.</param>
        public void SetValue(string newValue)
        {
            this.SetValue(newValue, false);
        }

        /// <summary>
        /// Sets the value from the string passed.
        /// </summary>
        /// <param name="newValue">The string that the value should be determined from.</param>
        /// <param name="invertValue">If true, the value set will be opposite of what it was.</param>
        public virtual void SetValue(string newValue, bool invertValue)
        {
        }

        /// <summary>
        /// Updates the controls bound to the variable to the variable's value.
        /// </summary>
        public virtual void UpdateBoundControls()
        {
        }

        /// <summary>
        /// Updates the variable's value from its bound-control.
        /// </summary>
        public virtual void GetValueFromBoundControls()
        {
        }
    }
}
