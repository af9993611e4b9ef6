/*
 * Integer game.erg variable mirrored into a TextBox. Text typed into the box is parsed through
 * SetValue, which writes the normalised number back into the box. Empty or unparsable text is
 * ignored while typing, so Value keeps its last valid number. SetValue and StringToInt both parse
 * with int.Parse and re-throw failures as a plain Exception naming the value.
 */
namespace GarvoVo.RaltaLor.CDGameDotErg
{
    public class ERGVariableInt : ERGVariable
    {
        protected int _Value;

        public int Value
        {
            get { return _Value; }
        }

        public ERGVariableInt(string category, string name, System.Windows.Forms.Control boundControl, int initialValue)
            : base(category, name, boundControl)
        {
            if (boundControl != null)
            {
                System.Windows.Forms.TextBox t = this.GetBoundControlAsTextBox();
                t.TextChanged += this.BoundControlHandler;
            }
            this._Value = initialValue;
            this.UpdateBoundControls();
        }

        public override void BindControls(System.Windows.Forms.Control[] boundControls)
        {
            this._BoundControls = boundControls;
            if (this._BoundControls[0] != null)
            {
                System.Windows.Forms.TextBox t = this.GetBoundControlAsTextBox();
                t.TextChanged += this.BoundControlHandler;
            }
            this.UpdateBoundControls();
        }

        /// <summary>
        /// Swallowing the exception lets partial input such as "-", or an overflowing "3000000000",
        /// stay in the box while _Value keeps its previous number.
        /// </summary>
        public void BoundControlHandler(object sender, System.EventArgs e)
        {
            System.Windows.Forms.TextBox t = this.GetBoundControlAsTextBox();
            if (t.Text != "")
            {
                try
                {
                    this.GetValueFromBoundControls();
                }
                catch (System.Exception) { }
            }
        }

        /// <summary>
        /// Used by every bound-control path; a null slot casts to null, and another control type
        /// gets a TextBox-specific message.
        /// </summary>
        public System.Windows.Forms.TextBox GetBoundControlAsTextBox()
        {
            try
            {
                return (System.Windows.Forms.TextBox)this._BoundControls[0];
            }
            catch (System.InvalidCastException)
            {
                throw new System.InvalidCastException("Integer variables can only be bound to a control of type TextBox.");
            }
        }

        /// <summary>
        /// Returns the value of the variable, formatted 
        /// in a content script Statement.
        /// </summary>
        public override string GetValue()
        {
            return this._Value.ToString();
        }

        /// <summary>
        /// Any parse failure, whether from null, bad format or a value outside the int range, is
        /// re-thrown as a plain Exception naming the value.
        /// </summary>
        public static int StringToInt(string value)
        {
            try
            {
                return int.Parse(value);
            }
            catch (System.Exception)
            {
                throw new System.Exception("The value '" + value + "' is invalid for conversion to a game.erg integer.");
            }
        }

        public override void SetValue(string newValue, bool invertValue)
        {
            // The invertValue argument has no effect for integers.
            try
            {
                this._Value = int.Parse(newValue);
            }
            catch (System.Exception)
            {
                throw new System.Exception("The value '" + newValue + "' is invalid for conversion to a game.erg integer.");
            }

            // Rewrites the box with the parsed number, so typed "007" becomes "7".
            this.UpdateBoundControls();
        }

        public override void UpdateBoundControls()
        {
            if (this._BoundControls[0] != null)
            {
                System.Windows.Forms.TextBox t = this.GetBoundControlAsTextBox();
                t.Text = this.GetValue();
            }
        }

        public override void GetValueFromBoundControls()
        {
            if (this._BoundControls[0] != null)
            {
                System.Windows.Forms.TextBox t = this.GetBoundControlAsTextBox();
                // Goes through SetValue, so a bad string throws here, and a good one reformats the
                // box.
                this.SetValue(t.Text);
            }
        }
    }
}
