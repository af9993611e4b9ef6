/*
 * Boolean game.erg variable mirrored into one CheckBox. Its text form is only "0" or "1". The
 * inverted flag is applied only when converting to and from text, never between Value and the
 * checkbox. CheckedChanged copies the box into Value, and SetValue pushes a parsed value back into
 * the box. The base constructor already calls the BindControls override, so binding and a first
 * UpdateBoundControls run before this constructor assigns the initial value and flag.
 */
namespace GarvoVo.RaltaLor.CDGameDotErg
{
    public class ERGVariableBool : ERGVariable
    {
        protected bool _Value;
        protected bool _IsInvertedValue;

        public bool Value
        {
            get { return _Value; }
        }

        public bool IsInvertedValue
        {
            get { return _IsInvertedValue; }
        }

        /// <summary>
        /// Because the base constructor ran UpdateBoundControls while _Value was still false, the
        /// final UpdateBoundControls here is what shows the real initial value.
        /// </summary>
        public ERGVariableBool(string category, string name, System.Windows.Forms.Control boundControl, bool initialValue, bool isInvertedValue)
            : base(category, name, boundControl)
        {
            if (boundControl != null)
            {
                System.Windows.Forms.CheckBox c = this.GetBoundControlAsCheckBox();
                c.CheckedChanged += this.BoundControlHandler;
            }
            this._Value = initialValue;
            this._IsInvertedValue = isInvertedValue;
            this.UpdateBoundControls();
        }

        public override void BindControls(System.Windows.Forms.Control[] boundControls)
        {
            this._BoundControls = boundControls;
            if (this._BoundControls[0] != null)
            {
                System.Windows.Forms.CheckBox c = this.GetBoundControlAsCheckBox();
                c.CheckedChanged += this.BoundControlHandler;
            }
            this.UpdateBoundControls();
        }

        public void BoundControlHandler(object sender, System.EventArgs e)
        {
            this.GetValueFromBoundControls();
        }

        /// <summary>
        /// A null slot casts to null without error; a control of another type is reported with a
        /// message naming the required CheckBox type.
        /// </summary>
        protected System.Windows.Forms.CheckBox GetBoundControlAsCheckBox()
        {
            try
            {
                return (System.Windows.Forms.CheckBox)this._BoundControls[0];
            }
            catch (System.InvalidCastException)
            {
                throw new System.InvalidCastException("Boolean variables can only be bound to a control of type CheckBox.");
            }
        }

        /// <summary>
        /// With the inverted flag, true is written as "0" and false as "1"; otherwise true is "1"
        /// and false is "0".
        /// </summary>
        public override string GetValue()
        {
            if (this._IsInvertedValue)
            {
                switch (this._Value)
                {
                    case true:
                        return "0";
                    case false:
                        return "1";
                }
            }
            else
            {
                switch (this._Value)
                {
                    case true:
                        return "1";
                    case false:
                        return "0";
                }
            }

            return "";
        }

        /// <summary>
        /// Plain conversion with no inversion; anything other than exactly "0" or "1", such as " 1"
        /// or "true", throws.
        /// </summary>
        public static bool StringToBool(string value)
        {
            switch (value)
            {
                case "0":
                    return false;
                case "1":
                    return true;
            }

            throw new System.Exception("The value '" + value + "' is invalid for conversion to a game.erg boolean.");
        }

        public override void SetValue(string newValue, bool invertValue)
        {
            // An invalid string throws here, before _Value or the checkbox changes.
            switch (newValue)
            {
                case "0":
                    this._Value = false;
                    break;
                case "1":
                    this._Value = true;
                    break;
                default:
                    throw new System.Exception("The value '" + newValue + "' is invalid for conversion to a game.erg boolean.");
            }

            // Each flag negates once, so together they cancel: "1" with invertValue and the
            // inverted flag both true gives true. With only the inverted flag, the "0" that
            // GetValue wrote for true reads back as true.
            if (invertValue) { this._Value = !this._Value; }
            if (this._IsInvertedValue) { this._Value = !this._Value; }

            this.UpdateBoundControls();
        }

        public override void UpdateBoundControls()
        {
            if (this._BoundControls[0] != null)
            {
                System.Windows.Forms.CheckBox checkBox = this.GetBoundControlAsCheckBox();
                switch (this._Value)
                {
                    case true:
                        checkBox.Checked = true;
                        break;
                    default:
                        checkBox.Checked = false;
                        break;
                }
            }
        }

        /// <summary>
        /// Copies Checked straight into _Value without applying the inverted flag; a null bound
        /// control leaves the value untouched.
        /// </summary>
        public override void GetValueFromBoundControls()
        {
            if (this._BoundControls[0] != null)
            {
                System.Windows.Forms.CheckBox checkBox = this.GetBoundControlAsCheckBox();
                switch (checkBox.Checked)
                {
                    case true:
                        this._Value = true;
                        break;
                    default:
                        this._Value = false;
                        break;
                }
            }
        }
    }
}
