/*
 * Builds two sample levels and a form with one control per kind of setting, then binds four
 * settings to those controls so that each setting follows its control. The level box's change
 * handler refills the area box from the chosen level, which lets the start-area setting offer only
 * areas of that level. The handler is attached before the start-area setting is made, because the
 * test of that setting shows its constructor selecting a level and then expecting the area box to
 * be refilled already. Save reads every setting at click time and prints its full name and value.
 */
namespace GarvoVo.RaltaLor.CDGameDotErg.Example
{
    /// <summary>
    /// A short settings program: one form with a setting of each kind bound to its controls. Save
    /// prints the settings where a settings program would write game.erg.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread for its message loop
        /// and COM-backed controls.
        /// </summary>
        [System.STAThread]
        public static void Main()
        {
            GameLevelCollection levels = new GameLevelCollection(2);
            levels.Levels[0] = MakeLevel("Town", new string[] { "Gate", "The town gate", "Market", "The busy market" });
            levels.Levels[1] = MakeLevel("Forest", new string[] { "Clearing", "A quiet clearing", "Cave", "A dark cave" });

            System.Windows.Forms.Form form = new System.Windows.Forms.Form();
            form.Text = "game.erg settings";
            System.Windows.Forms.CheckBox muteBox = new System.Windows.Forms.CheckBox();
            muteBox.Text = "Mute";
            System.Windows.Forms.TextBox widthBox = new System.Windows.Forms.TextBox();
            System.Windows.Forms.TextBox playerBox = new System.Windows.Forms.TextBox();
            System.Windows.Forms.ComboBox levelBox = new System.Windows.Forms.ComboBox();
            // DropDownList lets the user pick only listed names, so the level and area boxes can
            // hold only names that exist in the levels.
            levelBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            System.Windows.Forms.ComboBox areaBox = new System.Windows.Forms.ComboBox();
            areaBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            System.Windows.Forms.Label descriptionLabel = new System.Windows.Forms.Label();
            descriptionLabel.Width = 260;
            System.Windows.Forms.Button saveButton = new System.Windows.Forms.Button();
            saveButton.Text = "Save";

            System.Windows.Forms.Control[] controls = new System.Windows.Forms.Control[] { muteBox, widthBox, playerBox, levelBox, areaBox, descriptionLabel, saveButton };
            for (int i = 0; i < controls.Length; i++)
            {
                // Each control sits 30 pixels below the one before, at y = 12 + 30 * i; the Save
                // button at index 6 lands at y 192, inside the 230-pixel client height set below.
                controls[i].Location = new System.Drawing.Point(12, 12 + 30 * i);
                form.Controls.Add(controls[i]);
            }

            foreach (GameLevel level in levels.Levels)
            {
                levelBox.Items.Add(level.Name);
            }
            // Refilling on each level change means the area box never keeps areas from the level
            // chosen before; selecting index 0 needs at least one area, and both sample levels
            // have two.
            levelBox.SelectedIndexChanged += delegate
            {
                areaBox.Items.Clear();
                foreach (GameArea area in levels.GetLevelByName(levelBox.SelectedItem.ToString()).Areas)
                {
                    areaBox.Items.Add(area.Name);
                }
                areaBox.SelectedIndex = 0;
            };

            ERGVariableCollection variables = new ERGVariableCollection(4);
            // The last argument is false, so plain SetValue calls can change this value; the
            // NoSound test shows that true makes them leave it alone unless forced.
            variables.Variables[0] = new ERGVariableBool("Audio", "Mute", muteBox, false, false);
            variables.Variables[1] = new ERGVariableInt("Video", "Width", widthBox, 640);
            // An empty category gives an unquoted full name, so this prints as PlayerName.
            variables.Variables[2] = new ERGVariableString("", "PlayerName", playerBox, "Hero");
            // The default is a level/area path, and the levels are passed in so the path can be
            // looked up.
            variables.Variables[3] = new ERGVariableStartArea("", "StartArea", levelBox, areaBox, descriptionLabel, "Town/Market", levels);

            saveButton.Click += delegate
            {
                foreach (ERGVariable variable in variables.Variables)
                {
                    // With the defaults this prints "Audio\Mute" = 0, "Video\Width" = 640,
                    // PlayerName = "Hero" and StartArea = "Town/Market".
                    System.Console.WriteLine(variable.GetFullName() + " = " + variable.GetValue());
                }
            };

            form.ClientSize = new System.Drawing.Size(284, 230);
            // Run blocks until the form is closed.
            System.Windows.Forms.Application.Run(form);
        }

        /// <summary>
        /// Makes a level from pairs of area names and descriptions.
        /// </summary>
        private static GameLevel MakeLevel(string name, string[] areaNamesAndDescriptions)
        {
            GameLevel level = new GameLevel(name);
            // Integer division pairs the strings, so four strings give two areas and an odd last
            // string is ignored.
            level.Areas = new GameArea[areaNamesAndDescriptions.Length / 2];
            for (int i = 0; i < level.Areas.Length; i++)
            {
                // Area i takes its name from index 2i and its description from index 2i + 1, and
                // keeps the level's name and the level itself as its parent.
                level.Areas[i] = new GameArea(areaNamesAndDescriptions[2 * i], areaNamesAndDescriptions[2 * i + 1], name, level);
            }
            return level;
        }
    }
}
