/*
 * Tests the custom baud-rate path of the shared form against a simulated Device, where the last
 * baud item opens an input box that CustomBaud answers from the test thread. A non-numeric answer
 * must raise an error box and leave 921600 selected. A numeric one must be selected, applied to
 * the SerialPort on opening, and undone by a second click on the open button.
 */
using System;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using Xunit;

[Collection("Form1")]
public class SerialPortTests
{
    readonly FormFixture f;

    public SerialPortTests(FormFixture fixture)
    {
        f = fixture;
    }

    /// <summary>Picks "自定义输入" and answers the input box that it opens.</summary>
    void CustomBaud(string answer)
    {
        ComboBox baud = f.Get<ComboBox>("comboBoxBaudrate");
        // Posted with BeginInvoke so the test thread stays free to find and answer the input box
        // while the selection handler is still running.
        f.Form.BeginInvoke(new Action(() => baud.SelectedIndex = baud.Items.Count - 1));
        Form input = null;
        // ToList takes a copy of OpenForms before searching, and Form1 is left out because it also
        // holds text boxes.
        Assert.True(FormFixture.Wait(() => (input = Application.OpenForms.Cast<Form>().ToList()
            .FirstOrDefault(form => form.Controls.OfType<TextBox>().Any() && !(form is IAP_Download_USART.Form1))) != null, 5000));
        input.BeginInvoke(new Action(() =>
        {
            input.Controls.OfType<TextBox>().First().Text = answer;
            input.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
        }));
    }

    [Fact]
    public void OpensAndClosesWithACustomBaudRate()
    {
        using (Device device = new Device())
        {
            CustomBaud("12a");
            Assert.Equal("输入自定义波特率，含有非数字的非法字符", FormFixture.WaitMessageBox(5000));
            Assert.True(FormFixture.Wait(() => f.Text("comboBoxBaudrate") == "921600", 3000));

            CustomBaud("250000");
            Assert.True(FormFixture.Wait(() => f.Text("comboBoxBaudrate") == "250000", 3000));
            f.Open(device);
            SerialPort port = f.Get<SerialPort>("serialPort");
            Assert.Equal(250000, port.BaudRate);
            Assert.Equal(StopBits.One, port.StopBits);
            Assert.Equal(Parity.None, port.Parity);
            Assert.Equal("关闭串口", f.Text("buttonOpenPort"));
            Assert.False(f.Ui(() => f.Get<Button>("buttonFresh").Enabled));

            f.Call("buttonOpenPort_Click");
            Assert.False(port.IsOpen);
            Assert.Equal("打开串口", f.Text("buttonOpenPort"));
            Assert.True(f.Ui(() => f.Get<Button>("buttonFresh").Enabled));
            // Puts the baud list back on index 9 for the next tests that share the form.
            f.Ui(() => f.Get<ComboBox>("comboBoxBaudrate").SelectedIndex = 9);
        }
    }
}
