/*
 * Checks that the shared window is visible and that AtStart, filled by the fixture, holds 921600
 * baud, 8-bit/One/None settings, 10 pole pairs and the banner text.
 */
using Xunit;

[Collection("Form1")]
public class StartTests
{
    readonly FormFixture f;

    public StartTests(FormFixture fixture)
    {
        f = fixture;
    }

    [Fact]
    public void MainWindowOpensWithTheDefaults()
    {
        Assert.True(f.Ui(() => f.Form.Visible));
        Assert.Equal("921600", f.AtStart["comboBoxBaudrate"]);
        Assert.Equal("8", f.AtStart["DataBit"]);
        Assert.Equal("One", f.AtStart["StopBit"]);
        Assert.Equal("None", f.AtStart["CheckBit"]);
        Assert.Equal("10", f.AtStart["polepairs"]);
        Assert.Contains("MIT Mini Cheetah ESC Commands", f.AtStart["textBox_receive"]);
    }
}
