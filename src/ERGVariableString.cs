namespace GarvoVo.RaltaLor.CDGameDotErg
{
    /// <summary>
    /// Text setting written in double quotes and bound to a single TextBox. Leading and trailing
    /// whitespace is trimmed on every assignment.
    /// </summary>
    public class ERGVariableString : ERGVariable
    {
        protected string _Value;

        public string Value
        {
            get { return _Value; }
        }

        public ERGVariableString(string category, string name, System.Windows.Forms.Control boundControl, string initialValue)
            : base(category, name, boundControl)
        {
            // As with the other types, the base constructor already hooked TextChanged through
            // BindControls, so this adds a second subscription.
            if (boundControl != null)
            {
                try
                {
                    System.Windows.Forms.TextBox textBox = this.GetBoundControlAsTextBox();
                    textBox.TextChanged += this.BoundControlHandler;
                }
                catch (System.InvalidCastException)
                {
                    throw new System.InvalidCastException("String variables can only be bound to a control of type TextBox.");
                }
            }
            // Throws NullReferenceException on a null initial value.
            this._Value = initialValue.Trim();
            this.UpdateBoundControls();
        }

        public override void BindControls(System.Windows.Forms.Control[] boundControls)
        {
            this._BoundControls = boundControls;
            if (this._BoundControls[0] != null)
            {
                System.Windows.Forms.TextBox textBox = this.GetBoundControlAsTextBox();
                textBox.TextChanged += this.BoundControlHandler;
            }
            this.UpdateBoundControls();
        }

        public void BoundControlHandler(object sender, System.EventArgs e)
        {
            this.GetValueFromBoundControls();
        }

        public System.Windows.Forms.TextBox GetBoundControlAsTextBox()
        {
            try
            {
                return (System.Windows.Forms.TextBox)this._BoundControls[0];
            }
            catch (System.InvalidCastException)
            {
                throw new System.InvalidCastException("String variables can only be bound to a control of type TextBox.");
            }
        }

        /// <summary>
        /// Returns the value of the variable, formatted 
        /// in a content script Statement.
        /// </summary>
        public override string GetValue()
        {
            // No escaping is applied, so a value containing a quote is written as is.
            return "\"" + this._Value + "\"";
        }

        /// <summary>
        /// Sets the value from the string passed.
        /// </summary>
        /// <param name="newValue">The string that the value should be determined from.</param>
        /// <param name="invertValue">If true, the value set will be opposite of what it was.</param>
        public override void SetValue(string newValue, bool invertValue)
        {
            string unquotedValue = newValue.Trim();

            // Strips at most one quote at each end, independently: "\"abc" becomes "abc", and a
            // lone "\"" becomes empty.
            if (unquotedValue.StartsWith("\""))
            {
                unquotedValue = unquotedValue.Substring(1);
            }
            if (unquotedValue.EndsWith("\""))
            {
                unquotedValue = unquotedValue.Substring(0, unquotedValue.Length - 1);
            }

            this._Value = unquotedValue;
            // Writing Text raises TextChanged, which reads the same value back from the box.
            this.UpdateBoundControls();
        }

        public override void UpdateBoundControls()
        {
            if (this._BoundControls[0] != null)
            {
                System.Windows.Forms.TextBox textBox = this.GetBoundControlAsTextBox();
                textBox.Text = this._Value;
            }
        }

        /// <summary>
        /// Copies the box text directly, trimmed, and leaves the box as typed; quotes apply only
        /// when reading and writing file text.
        /// </summary>
        public override void GetValueFromBoundControls()
        {
            if (this._BoundControls[0] != null)
            {
                System.Windows.Forms.TextBox textBox = this.GetBoundControlAsTextBox();
                this._Value = textBox.Text.Trim();
            }
        }
    }
}
