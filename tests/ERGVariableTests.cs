/*
 * xUnit tests check that each kind of setting keeps its value and its bound control in step in
 * both directions. They also check that each setting formats its value and full name for writing
 * and rejects malformed text. A last test checks that the collection finds settings by category
 * and name without regard to case. The controls are created but never shown, and a null control is
 * accepted where only the value matters.
 */
namespace GarvoVo.RaltaLor.CDGameDotErg.Tests
{
    public class ERGVariableTests
    {
        [Xunit.Fact]
        public void BoolFollowsItsCheckBox()
        {
            System.Windows.Forms.CheckBox checkBox = new System.Windows.Forms.CheckBox();
            // A default of true checks the box at once, and the written form of a bool is "1" or
            // "0".
            ERGVariableBool mute = new ERGVariableBool("Audio", "Mute", checkBox, true, false);
            Xunit.Assert.True(checkBox.Checked);
            Xunit.Assert.Equal("1", mute.GetValue());

            mute.SetValue("0");
            Xunit.Assert.False(checkBox.Checked);
            Xunit.Assert.Equal("0", mute.GetValue());

            checkBox.Checked = true;
            Xunit.Assert.True(mute.Value);

            // With the last argument true, SetValue("1") leaves Value false even though GetValue
            // reports "1"; only SetValue("1", true) changes Value.
            ERGVariableBool sound = new ERGVariableBool("Audio", "NoSound", null, false, true);
            sound.SetValue("1");
            Xunit.Assert.False(sound.Value);
            Xunit.Assert.Equal("1", sound.GetValue());
            sound.SetValue("1", true);
            Xunit.Assert.True(sound.Value);

            // Assert.Throws wants exactly System.Exception, so any word other than "0" or "1",
            // such as "yes" or "true", must throw that plain type.
            Xunit.Assert.Throws<System.Exception>(() => mute.SetValue("yes"));
            Xunit.Assert.Throws<System.Exception>(() => ERGVariableBool.StringToBool("true"));
        }

        [Xunit.Fact]
        public void IntFollowsItsTextBox()
        {
            System.Windows.Forms.TextBox textBox = new System.Windows.Forms.TextBox();
            ERGVariableInt width = new ERGVariableInt("Video", "Width", textBox, 640);
            Xunit.Assert.Equal("640", textBox.Text);

            width.SetValue("800");
            Xunit.Assert.Equal("800", textBox.Text);

            textBox.Text = "1024";
            Xunit.Assert.Equal(1024, width.Value);
            // Text that is not a whole number ("12a", a lone "-", empty) leaves Value at the last
            // good number, 1024.
            textBox.Text = "12a";
            textBox.Text = "-";
            textBox.Text = "";
            Xunit.Assert.Equal(1024, width.Value);

            Xunit.Assert.Throws<System.Exception>(() => width.SetValue("wide"));
            // 3000000000 is above Int32.MaxValue (2147483647), so it cannot be read as an int.
            Xunit.Assert.Throws<System.Exception>(() => ERGVariableInt.StringToInt("3000000000"));
        }

        [Xunit.Fact]
        public void StringFollowsItsTextBox()
        {
            System.Windows.Forms.TextBox textBox = new System.Windows.Forms.TextBox();
            // Surrounding spaces are trimmed from the default, and SetValue also strips the outer
            // quotes, which GetValue adds back when writing.
            ERGVariableString player = new ERGVariableString("", "PlayerName", textBox, " Hero ");
            Xunit.Assert.Equal("Hero", textBox.Text);

            player.SetValue(" \"Sir Knight\" ");
            Xunit.Assert.Equal("Sir Knight", textBox.Text);
            Xunit.Assert.Equal("\"Sir Knight\"", player.GetValue());

            textBox.Text = "Rogue";
            Xunit.Assert.Equal("Rogue", player.Value);
            // The text box keeps exactly what was typed, while Value is trimmed and keeps the
            // inner quotes.
            textBox.Text = "Rogue \"Fox\" ";
            Xunit.Assert.Equal("Rogue \"Fox\" ", textBox.Text);
            Xunit.Assert.Equal("Rogue \"Fox\"", player.Value);
        }

        [Xunit.Fact]
        public void FullNameIsQuotedWithACategory()
        {
            // Without a category the full name is the bare name; with one it becomes "Video\Width"
            // in quotes.
            Xunit.Assert.Equal("Width", new ERGVariableInt("", "Width", null, 0).GetFullName());
            Xunit.Assert.Equal("\"Video\\Width\"", new ERGVariableInt("Video", "Width", null, 0).GetFullName());
        }

        [Xunit.Fact]
        public void CollectionFindsVariablesIgnoringCase()
        {
            ERGVariableCollection variables = new ERGVariableCollection(2);
            variables.Variables[0] = new ERGVariableInt("Video", "Width", null, 640);
            variables.Variables[1] = new ERGVariableString("", "PlayerName", null, "Hero");

            // Lookups ignore case in both category and name, but the category must still match,
            // and GetIndexFromName throws where ContainsVariable returns false.
            Xunit.Assert.Equal(1, variables.GetIndexFromName("", "playername"));
            Xunit.Assert.True(variables.ContainsVariable("VIDEO", "width"));
            Xunit.Assert.False(variables.ContainsVariable("Audio", "Width"));
            Xunit.Assert.Throws<System.Collections.Generic.KeyNotFoundException>(() => variables.GetIndexFromName("Audio", "Width"));
        }
    }
}
