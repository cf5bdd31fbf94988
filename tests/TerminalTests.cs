/*
 * Drives the shared form's terminal against a simulated Device or a Pty. Text in TX_box goes out
 * through button1_Click, replies land in textBox_receive, and label_TX and label_RX count bytes.
 * Each test opens its own port through the fixture. All classes share the Form1 collection, so
 * several tests switch the radio buttons back to ASCII before they end. Every wait polls the UI or
 * the device log with a timeout rather than assuming when serial data arrives.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[Collection("Form1")]
public class TerminalTests
{
    readonly FormFixture f;

    public TerminalTests(FormFixture fixture)
    {
        f = fixture;
    }

    bool Received(string text)
    {
        return FormFixture.Wait(() => f.Text("textBox_receive").Contains(text), 5000);
    }

    /// <summary>
    /// Counts the logged lines that start with prefix while holding a lock on the log itself. For
    /// example, after two sends of m, Count(device, "menu m") is 2.
    /// </summary>
    int Count(Device device, string prefix)
    {
        lock (device.Log) return device.Log.Count(line => line.StartsWith(prefix));
    }

    [Fact]
    public void SendsAsciiAndHexAndShowsTheDrivesReply()
    {
        using (Device device = new Device())
        {
            f.Open(device);
            // Resets the RX and TX counters so label_TX counts only this test's sends.
            f.Call("linkLabel3_LinkClicked");
            f.Ui(() => f.Get<RadioButton>("radioButtonASCII").Checked = true);
            f.SetText("TX_box", "m");
            f.Call("button1_Click");
            Assert.True(Received("Entering Motor Mode"));
            Assert.True(FormFixture.Wait(() => f.Text("label_TX") == "1", 3000));

            // Switching to HEX converts the send box; "6D " goes out as the single byte 6D.
            f.Ui(() => f.Get<RadioButton>("radioButtonHEX").Checked = true);
            Assert.Equal("6D ", f.Text("TX_box"));
            f.Call("button1_Click");
            // The predicate matches a "menu m" line only once two exist, meaning both the ASCII
            // and the HEX send reached the device.
            Assert.True(device.WaitLog(line => line.StartsWith("menu m") && Count(device, "menu m") == 2, 5000));
            Assert.True(FormFixture.Wait(() => f.Text("label_TX") == "2", 3000));
        }
    }

    [Fact]
    public void RefusesChineseAndNonHexTextAndSendsNothingWithoutAnOpenPort()
    {
        using (Device device = new Device())
        {
            f.Open(device);
            f.Call("linkLabel3_LinkClicked");
            f.Ui(() => f.Get<RadioButton>("radioButtonHEX").Checked = true);
            f.SetText("TX_box", "7A");
            RichTextBox box = f.Get<RichTextBox>("TX_box");
            // Posted without waiting, because the rejection raises a message box that
            // WaitMessageBox must read while the handler is still open.
            f.Form.BeginInvoke(new Action(() => box.Text = "7A中"));
            Assert.Equal("HEX输入不合法，包含中文，请更改！", FormFixture.WaitMessageBox(5000));
            f.Form.BeginInvoke(new Action(() => box.Text = "7AZ"));
            Assert.Equal("HEX输入不合法，包含非hex 字母 请更改！", FormFixture.WaitMessageBox(5000));
            // Both bad edits were undone to the last valid text, and label_TX at 0 shows nothing
            // was sent.
            Assert.Equal("7A", f.Text("TX_box"));
            Assert.Equal("0", f.Text("label_TX"));

            f.Close();
            // Posted rather than called because, with the port closed, the click raises a message
            // box instead of sending.
            f.Post("button1_Click");
            Assert.Equal("请先打开设备！", FormFixture.WaitMessageBox(5000));
            Assert.Equal(0, Count(device, "menu"));
            f.Ui(() => f.Get<RadioButton>("radioButtonASCII").Checked = true);
        }
    }
}

/// <summary>
/// Tests receive display modes, pausing and the counter and clear links over the shared form.
/// </summary>
[Collection("Form1")]
public class ReceiveTests
{
    readonly FormFixture f;

    public ReceiveTests(FormFixture fixture)
    {
        f = fixture;
    }

    /// <summary>
    /// Always sends in ASCII mode, whatever the receive display is set to.
    /// </summary>
    void Send(string text)
    {
        f.Ui(() => f.Get<RadioButton>("radioButtonASCII").Checked = true);
        f.SetText("TX_box", text);
        f.Call("button1_Click");
    }

    [Fact]
    public void ShowsHexPausesResumesClearsAndResetsTheCounters()
    {
        using (Device device = new Device())
        {
            f.Open(device);
            f.SetText("textBox_receive", "");
            f.Ui(() => f.Get<RadioButton>("RXDisplayHEX").Checked = true);
            Send("e");
            // HEX display writes each received byte as a 0x pair, with pairs separated by spaces.
            Assert.True(FormFixture.Wait(() => f.Text("textBox_receive").Contains("0x4D 0x65 0x63 0x68"), 5000));
            f.Ui(() => f.Get<RadioButton>("RXDisplayASCII").Checked = true);

            f.Call("buttonRX_Click");
            Assert.Equal("暂停显示", f.Text("buttonRX"));
            Send("z");
            Assert.True(device.WaitLog(line => line.StartsWith("menu z"), 5000));
            // Gives the reply time to arrive while display is paused.
            System.Threading.Thread.Sleep(500);
            Assert.DoesNotContain("Saved new zero position", f.Text("textBox_receive"));
            f.Call("buttonRX_Click");
            // Resuming shows what arrived during the pause, so paused data is held rather than
            // dropped.
            Assert.Contains("Saved new zero position", f.Text("textBox_receive"));
            Assert.Equal("显示接收", f.Text("buttonRX"));

            Assert.NotEqual("0", f.Text("label_RX"));
            // The RX counter was nonzero, and this link zeroes both counters.
            f.Call("linkLabel3_LinkClicked");
            Assert.Equal("0", f.Text("label_RX"));
            Assert.Equal("0", f.Text("label_TX"));
            f.Call("linkLabel1_LinkClicked");
            Assert.Equal("", f.Text("textBox_receive"));
        }
    }

    [Fact]
    public void TextQueuedWhileTheBufferIsLockedIsShownOnce()
    {
        using (Pty pty = new Pty())
        {
            // A Pty is used here instead of a Device, so the test can hold the FIFO itself.
            f.Open(pty);
            pty.Listen();
            f.SetText("textBox_receive", "");
            f.Ui(() => f.Get<RadioButton>("RXDisplayHEX").Checked = true);
            try
            {
                DM_TOOLS_USART.FIFO fifo = f.Get<DM_TOOLS_USART.FIFO>("serialPortRxFIFO");
                // Held as the receive thread holds it while it queues; the display waits for it.
                lock (fifo)
                {
                    fifo.WriteBuffer(new byte[] { 0x61, 0x62, 0x63 }, 0, 3);
                    // Holding the lock for 300 ms makes the display path wait on the FIFO while
                    // data is already queued.
                    Thread.Sleep(300);
                }
                Assert.True(FormFixture.Wait(() => f.Text("textBox_receive").Contains("0x61 0x62 0x63"), 5000));
                // After a further 300 ms no 0x00 may appear, which the test takes as the three
                // bytes having been shown once with nothing extra read.
                Thread.Sleep(300);
                Assert.DoesNotContain("0x00", f.Text("textBox_receive"));
            }
            finally
            {
                // Runs even when an assert fails, so later tests still start in ASCII display.
                f.Ui(() => f.Get<RadioButton>("RXDisplayASCII").Checked = true);
            }
        }
    }
}

/// <summary>
/// Checks that the motor buttons send their drive commands and that the replies are shown.
/// </summary>
[Collection("Form1")]
public class MotorButtonTests
{
    readonly FormFixture f;

    public MotorButtonTests(FormFixture fixture)
    {
        f = fixture;
    }

    [Fact]
    public void EnableDisableAndZeroSendTheDrivesCommands()
    {
        using (Device device = new Device())
        {
            f.Open(device);
            // The enable button must produce a logged "menu m motor on" line.
            f.Call("button5_Click");
            Assert.True(device.WaitLog(line => line.StartsWith("menu m motor on"), 5000));
            f.Call("button6_Click");
            Assert.True(device.WaitLog(line => line.StartsWith("menu z"), 5000));
            f.Call("button2_Click");
            // The disable button's command is logged as exactly "menu esc".
            Assert.True(device.WaitLog(line => line == "menu esc", 5000));
            // Both the motor-mode reply and the command menu must reach the receive box.
            Assert.True(FormFixture.Wait(() => f.Text("textBox_receive").Contains("Entering Motor Mode"), 5000));
            Assert.True(FormFixture.Wait(() => f.Text("textBox_receive").Contains("Commands:"), 5000));
        }
    }
}
