/*
 * Tests the level and area lookups and the start-area setting, which is bound to a level box, an
 * area box and a description label. MakeLevels supplies Town with two areas and Forest with one.
 * The start-area test wires the same refill handler as the settings form. It checks both
 * directions of binding, the quoted path format, case-insensitive paths, that a failed SetValue
 * keeps the value, rebinding, and an area box that is never refilled. The lookup tests show that
 * level names and full paths ignore case, while area names within a level and keys in the lookup
 * table do not.
 */
namespace GarvoVo.RaltaLor.CDGameDotErg.Tests
{
    public class GameLevelTests
    {
        /// <summary>
        /// Public and static so other tests can reuse it; Town has two areas so that both the
        /// first-area default and a second choice can be tested.
        /// </summary>
        public static GameLevelCollection MakeLevels()
        {
            GameLevel town = new GameLevel("Town");
            town.Areas = new GameArea[]
            {
                new GameArea("Gate", "The town gate", "Town", town),
                new GameArea("Market", "The busy market", "Town", town)
            };
            GameLevel forest = new GameLevel("Forest");
            forest.Areas = new GameArea[] { new GameArea("Clearing", "A quiet clearing", "Forest", forest) };

            GameLevelCollection levels = new GameLevelCollection(2);
            levels.Levels[0] = town;
            levels.Levels[1] = forest;
            return levels;
        }

        [Xunit.Fact]
        public void StartAreaFollowsItsComboBoxes()
        {
            GameLevelCollection levels = MakeLevels();
            System.Windows.Forms.ComboBox levelBox = new System.Windows.Forms.ComboBox();
            System.Windows.Forms.ComboBox areaBox = new System.Windows.Forms.ComboBox();
            System.Windows.Forms.Label description = new System.Windows.Forms.Label();
            // Adding items selects nothing, so the handler does not fire yet.
            levelBox.Items.AddRange(new object[] { "Town", "Forest" });
            // As a settings form does, the area box is refilled from the chosen level.
            levelBox.SelectedIndexChanged += delegate
            {
                areaBox.Items.Clear();
                foreach (GameArea area in levels.GetLevelByName(levelBox.SelectedItem.ToString()).Areas)
                {
                    areaBox.Items.Add(area.Name);
                }
                areaBox.SelectedIndex = 0;
            };

            // The constructor selects Town and then Market, and the label reads "Description: "
            // plus the area's description and a full stop.
            ERGVariableStartArea start = new ERGVariableStartArea("", "StartArea", levelBox, areaBox, description, "Town/Market", levels);
            Xunit.Assert.Equal("Town", levelBox.SelectedItem);
            Xunit.Assert.Equal("Market", areaBox.SelectedItem);
            Xunit.Assert.Equal("Description: The busy market.", description.Text);
            Xunit.Assert.Equal("Market", start.AreaName);

            areaBox.SelectedItem = "Gate";
            // GetValue reads the current area box selection and writes it quoted as "Town/Gate".
            string written = start.GetValue();
            Xunit.Assert.Equal("\"Town/Gate\"", written);

            // Choosing Forest makes the handler refill the area box and select Clearing, and the
            // setting follows that selection.
            levelBox.SelectedItem = "Forest";
            Xunit.Assert.Equal("Clearing", start.AreaName);
            // The quoted output is accepted back as input, which restores Town and Gate.
            start.SetValue(written);
            Xunit.Assert.Equal("Town", levelBox.SelectedItem);
            Xunit.Assert.Equal("Gate", areaBox.SelectedItem);

            // Paths are matched without regard to case.
            start.SetValue("forest/CLEARING");
            Xunit.Assert.Equal("Description: A quiet clearing.", description.Text);

            Xunit.Assert.Throws<System.Collections.Generic.KeyNotFoundException>(() => start.SetValue("Town/Nowhere"));
            // The failed SetValue kept Forest/Clearing, and the value is written in the case
            // stored in the levels, not in the case typed at 234.
            Xunit.Assert.Equal("\"Forest/Clearing\"", start.GetValue());

            start.BindControls(new System.Windows.Forms.Control[] { levelBox });
            levelBox.SelectedItem = "Town";
            // Once the setting is bound to the level box alone, LevelName is read from that box by
            // an explicit GetValueFromBoundControls call.
            start.GetValueFromBoundControls();
            Xunit.Assert.Equal("Town", start.LevelName);

            // An area box that is not refilled still lists Town's areas once the level is Forest.
            System.Windows.Forms.ComboBox staleLevelBox = new System.Windows.Forms.ComboBox();
            staleLevelBox.Items.AddRange(new object[] { "Town", "Forest" });
            System.Windows.Forms.ComboBox staleAreaBox = new System.Windows.Forms.ComboBox();
            staleAreaBox.Items.AddRange(new object[] { "Gate", "Market" });
            ERGVariableStartArea stale = new ERGVariableStartArea("", "StartArea", staleLevelBox, staleAreaBox, description, "Town/Market", levels);
            // Clearing is not among the stale box's items, so it cannot be selected, and GetValue
            // then gives an empty string rather than a path.
            stale.SetValue("Forest/Clearing");
            Xunit.Assert.Equal("", stale.GetValue());
        }

        [Xunit.Fact]
        public void LevelsFindAreasByNameAndPath()
        {
            GameLevelCollection levels = MakeLevels();
            GameLevel town = levels.GetLevelByName("Town");

            Xunit.Assert.Equal("The busy market", town.GetAreaByName("Market").Description);
            // Area names inside a level are case-sensitive, so "market" is not found.
            Xunit.Assert.False(town.ContainsArea("market"));
            Xunit.Assert.Throws<System.Collections.Generic.KeyNotFoundException>(() => town.GetAreaByName("market"));

            GameLevel cave = new GameLevel("Cave");
            // A level with no areas set reports no areas and throws when an area is looked up by
            // name.
            Xunit.Assert.False(cave.ContainsArea("Gate"));
            Xunit.Assert.Throws<System.Collections.Generic.KeyNotFoundException>(() => cave.GetAreaByName("Gate"));

            Xunit.Assert.False(levels.ContainsLevel("Cave"));
            Xunit.Assert.Throws<System.Collections.Generic.KeyNotFoundException>(() => levels.GetLevelByName("Cave"));

            // Both parts of a full path ignore case, and the area's ParentLevel is the same Town
            // instance.
            Xunit.Assert.Same(town, levels.GetAreaByFullPath("TOWN/gate").ParentLevel);
            Xunit.Assert.True(levels.ContainsAreaByFullPath("forest/clearing"));
            // Clearing exists only under Forest, so it is not found under Town.
            Xunit.Assert.Throws<System.Collections.Generic.KeyNotFoundException>(() => levels.GetAreaByFullPath("Town/Clearing"));
        }

        [Xunit.Fact]
        public void LookupTableHoldsOnlyAreas()
        {
            GameAreaLookupTable table = new GameAreaLookupTable();
            GameArea market = MakeLevels().GetAreaByFullPath("Town/Market");
            table.Table[market.GetFullPath()] = market;
            // The table stores any object, so a plain string can sit beside real areas.
            table.Table["Town/Sign"] = "not an area";

            Xunit.Assert.Same(market, table.GetArea("Town/Market"));
            // Keys are case-sensitive, and GetFullPath gives the exact key Town/Market.
            Xunit.Assert.False(table.Contains("town/market"));
            Xunit.Assert.Throws<System.Collections.Generic.KeyNotFoundException>(() => table.GetArea("town/market"));
            // GetArea casts the entry it finds, so a non-area entry throws InvalidCastException.
            Xunit.Assert.Throws<System.InvalidCastException>(() => table.GetArea("Town/Sign"));
        }
    }
}
