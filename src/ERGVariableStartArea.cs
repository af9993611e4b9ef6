/*
 * Start-area game.erg variable, stored as a reference to a GameArea from the supplied level
 * collection and written as its quoted "level/area" path. Up to three controls are bound: a level
 * ComboBox, an area ComboBox and a description Label; only the area box gets a change handler.
 * SetValue resolves a full path and pushes level, area and description into the controls.
 * GetValueFromBoundControls reads both combo selections back and looks the pair up again by exact
 * name. The level collection must be set before any value is resolved, which the constructor
 * arranges.
 */
namespace GarvoVo.RaltaLor.CDGameDotErg
{
    public class ERGVariableStartArea : ERGVariable
    {
        protected string _LevelName;
        protected string _AreaName;
        protected GameArea _Area;

        protected GameLevelCollection _Levels;

        public string LevelName
        {
            get { return this._LevelName; }
        }

        public string AreaName
        {
            get { return this._AreaName; }
        }

        /// <summary>
        /// The base constructor receives a null control, so its call to the BindControls override
        /// binds nothing. The real controls are bound last, after the initial value is resolved, so
        /// the combo boxes open on that level and area.
        /// </summary>
        public ERGVariableStartArea(string category, string name,
                                    System.Windows.Forms.Control boundLevelControl,
                                    System.Windows.Forms.Control boundAreaControl,
                                    System.Windows.Forms.Control boundDescriptionControl,
                                    string initialValue,
                                    GameLevelCollection levels)
            : base(category, name, null)
        {
            this._Levels = levels;
            // An unknown initial path throws KeyNotFoundException.
            this.SetValue(initialValue);
            this.BindControls(new System.Windows.Forms.Control[] { boundLevelControl, boundAreaControl, boundDescriptionControl });
        }

        public override void BindControls(System.Windows.Forms.Control[] boundControls)
        {
            this._BoundControls = boundControls;

            // The level box is only type-checked here and gets no handler.
            if (this._BoundControls[0] != null)
            {
                try
                {
                    this.GetBoundControlAsComboBox(0);
                }
                catch (System.InvalidCastException)
                {
                    throw new System.InvalidCastException("Start Level can only be bound to a control of type ComboBox.");
                }
            }

            // The GetUpperBound guards let callers pass fewer than three controls; an array of one
            // binds only the level box.
            if (this._BoundControls.GetUpperBound(0) > 0 && this._BoundControls[1] != null)
            {
                try
                {
                    System.Windows.Forms.ComboBox cb = this.GetBoundControlAsComboBox(1);
                    // Selecting an area re-reads both combo boxes and resolves the area again.
                    cb.SelectedIndexChanged += this.BoundControlHandler;
                }
                catch (System.InvalidCastException)
                {
                    throw new System.InvalidCastException("Start Area can only be bound to a control of type ComboBox.");
                }
            }

            if (this._BoundControls.GetUpperBound(0) > 1 && this._BoundControls[2] != null)
            {
                try
                {
                    this.GetBoundControlAsLabel();
                }
                catch (System.InvalidCastException)
                {
                    throw new System.InvalidCastException("Start Area Description can only be bound to a control of type Label.");
                }
            }

            this.UpdateBoundControls();
        }

        public void BoundControlHandler(object sender, System.EventArgs e)
        {
            this.GetValueFromBoundControls();
        }

        public System.Windows.Forms.ComboBox GetBoundControlAsComboBox(int controlNumber)
        {
            // Indices above 1 are rejected before any cast, since slot 2 holds the Label.
            if (controlNumber > 1)
            {
                throw new System.InvalidCastException("Only controls 0 and 1 of a Start Area variable can be bound to a ComboBox.");
            }
            try
            {
                return (System.Windows.Forms.ComboBox)this._BoundControls[controlNumber];
            }
            catch (System.InvalidCastException)
            {
                throw new System.InvalidCastException("Bound controls 0 and 1 of a Start Area variable must be a control of type ComboBox.");
            }
        }

        public System.Windows.Forms.Label GetBoundControlAsLabel()
        {
            try
            {
                return (System.Windows.Forms.Label)this._BoundControls[2];
            }
            catch (System.InvalidCastException)
            {
                throw new System.InvalidCastException("Bound control 2 of a Start Area variable must be a control of type Label.");
            }
        }

        /// <summary>
        /// Returns the value of the variable, formatted 
        /// in a content script Statement.
        /// </summary>
        public override string GetValue()
        {
            // An unresolved pair writes an empty string rather than a quoted path.
            if (this._Area == null)
            {
                return "";
            }
            else
            {
                return "\"" + this._Area.GetFullPath() + "\"";
            }
        }

        /// <summary>
        /// Exact, case-sensitive name lookups that return null instead of throwing when the level
        /// or area is missing.
        /// </summary>
        protected GameArea GetArea()
        {
            if (this._Levels.ContainsLevel(this._LevelName))
            {
                GameLevel l = this._Levels.GetLevelByName(this._LevelName);

                if (l.ContainsArea(this._AreaName))
                {
                    return l.GetAreaByName(this._AreaName);
                }
            }

            return null;
        }

        /// <summary>
        /// Sets the value from the string passed.
        /// </summary>
        /// <param name="newValue">The string that the value should be determined from.</param>
        /// <param name="invertValue">If true, the value set will be opposite of what it was.</param>
        public override void SetValue(string newValue, bool invertValue)
        {
            // The path is taken with or without its quotes and matched case-insensitively; an
            // unknown path throws before any field changes.
            this._Area = this._Levels.GetAreaByFullPath(newValue.Trim('"'));
            // Names are taken from the resolved area, so the input "town/gate" stores the
            // collection's own spelling. The level name comes from ParentLevel, not from the
            // area's Level string used in the path.
            this._LevelName = this._Area.ParentLevel.Name;
            this._AreaName = this._Area.Name;
            this.UpdateBoundControls();
        }

        /// <summary>
        /// Updates the controls bound to the variable to the variable's value.
        /// </summary>
        public override void UpdateBoundControls()
        {
            // Captured before the level box changes, so a handler that rewrites _AreaName during
            // that change cannot alter which area is selected next.
            string selectedAreaName = this._AreaName;

            if (this._BoundControls[0] != null)
            {
                this.SetComboBoxIndex(0, this._LevelName);
            }

            if (this._BoundControls.GetUpperBound(0) > 0 && this._BoundControls[1] != null)
            {
                // If this changes the selected index, SelectedIndexChanged runs
                // GetValueFromBoundControls, which re-reads both boxes into the names and _Area.
                this.SetComboBoxIndex(1, selectedAreaName);
            }

            // With no resolved area the label keeps its previous text.
            if (this._Area != null && this._BoundControls.GetUpperBound(0) > 1 && this._BoundControls[2] != null)
            {
                System.Windows.Forms.Label lblDescription = this.GetBoundControlAsLabel();
                lblDescription.Text = "Description: " + this._Area.Description + ".";
            }
        }

        /// <summary>
        /// Items are matched with Contains, so the match is by item equality. A value that is not
        /// listed, for example an area absent from the current area list, falls back to the first
        /// item; an empty list throws on that index.
        /// </summary>
        protected void SetComboBoxIndex(int controlNum, string selectedValue)
        {
            if (selectedValue == null) { return; }

            System.Windows.Forms.ComboBox cb = this.GetBoundControlAsComboBox(controlNum);

            if (cb.Items.Contains(selectedValue))
            {
                cb.SelectedItem = selectedValue;
            }
            else
            {
                cb.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Updates the variable's value from its bound-control.
        /// </summary>
        public override void GetValueFromBoundControls()
        {
            if (this._BoundControls[0] != null)
            {
                System.Windows.Forms.ComboBox cb = this.GetBoundControlAsComboBox(0);
                // A selection is required here; with no selected item, calling ToString on it
                // throws NullReferenceException.
                this._LevelName = cb.SelectedItem.ToString();
            }

            if (this._BoundControls.GetUpperBound(0) > 0 && this._BoundControls[1] != null)
            {
                System.Windows.Forms.ComboBox cb = this.GetBoundControlAsComboBox(1);
                this._AreaName = cb.SelectedItem.ToString();
            }

            // Yields null when the level/area pair does not exist, and then the description is
            // left as it is.
            this._Area = this.GetArea();

            if (this._Area != null && this._BoundControls.GetUpperBound(0) > 1 && this._BoundControls[2] != null)
            {
                System.Windows.Forms.Label lblDescription = this.GetBoundControlAsLabel();
                lblDescription.Text = "Description: " + this._Area.Description + ".";
            }
        }
    }
}
