/*
 * Drives the shared Form1's CAN controls against a Device process and asserts on the device's log
 * lines and on the form's labels, curve lists and fields. Start prepares each device test with
 * known IDs and zeroed MIT boxes. Tests that change CANSend, the IDs or _canCtrlFlag put them back
 * in finally blocks, because the next test class in the collection uses the same form. The
 * key-filter and float_to_uint/uint_to_float checks call the form's private methods by name
 * through the fixture and need no device.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO.Ports;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Xunit;

/// <summary>
/// All classes of this xUnit collection share one FormFixture and run one after another, so
/// whatever a test leaves on the form is what the next test starts from.
/// </summary>
[Collection("Form1")]
public class CanTests
{
    readonly FormFixture f;

    public CanTests(FormFixture fixture)
    {
        f = fixture;
    }

    /// <summary>Opens the stand-in's port with empty curves and the IDs the stand-in starts with.</summary>
    void Start(Device device)
    {
        // Open first closes any port an earlier test left open, then picks this device's port from
        // the refreshed list.
        f.Open(device);
        f.Call("linkLabel1_LinkClicked");
        f.SetText("SlaveID", "1");
        f.SetText("MasterID", "0");
        // Every MIT box gets "0" so that frames pack a known value for each field a test does not
        // set itself.
        foreach (string box in new[] { "MIT_pos", "MIT_vel", "MIT_KP", "MIT_KD", "MIT_tor" })
        {
            f.SetText(box, "0");
        }
    }

    /// <summary>The number in the Position label ("Position: 1.5 rad"), or NaN.</summary>
    float Shown()
    {
        // The whole label must match. Any other format gives NaN, and every comparison with NaN is
        // false, so the waits on Shown time out rather than pass by accident.
        Match m = Regex.Match(f.Text("Position"), @"^Position: (\S+) rad$");
        float value;
        // Parsing in the current culture means a label written with a decimal comma still reads as
        // the same number.
        return m.Success && float.TryParse(m.Groups[1].Value, NumberStyles.Float, CultureInfo.CurrentCulture, out value) ? value : float.NaN;
    }

    int Points()
    {
        // The count is taken inside Ui, on the form's thread, rather than from the test thread
        // while that list may be in use.
        return f.Ui(() => f.Get<List<float>>("x1").Count);
    }

    [Fact]
    public void MitCommandSentOnceShowsThePositionAndAddsAPoint()
    {
        using (Device device = new Device())
        {
            Start(device);
            f.Call("enterMotorMode_Click");
            // With CANSend unchecked the enter-motor-mode frame goes to slave ID 1 with a count of
            // 1. Compare the count of 1000 logged in the repeating test.
            Assert.True(device.WaitLog(line => line.StartsWith("can tx id 1 std count 1 ") && line.EndsWith("FF FF FF FF FF FF FF FC"), 5000));
            // The reply comes back on master ID 0. The comment on the points check counts this
            // "motor mode on" reply as the first plotted point.
            Assert.True(device.WaitLog(line => line.StartsWith("can rx id 0 len 6") && line.Contains("motor mode on"), 5000));
            f.SetText("MIT_pos", "");   // as a user clears the "0" before typing
            f.SetText("MIT_pos", "1.5");
            f.Call("SendCAN_Click");
            // Packing 1.5 into 16 bits and unpacking it lands just below, at 1.4998.
            // FloatToUintAndBackStaysWithinOneStep allows up to one step low.
            Assert.True(device.WaitLog(line => line.Contains("motor mit p 1.4998"), 5000));

            // The 0.001 tolerance covers that quantization loss. On failure the label text is
            // printed as the message.
            Assert.True(FormFixture.Wait(() => Math.Abs(Shown() - 1.5f) < 0.001f, 5000), f.Text("Position"));
            Assert.Equal(2, Points());   // one for "motor mode on", one for the MIT command
            // Index 1 is the second point, the one added by the MIT command.
            Assert.InRange(f.Ui(() => f.Get<List<float>>("y1")[1]), 1.499f, 1.501f);

            f.Call("saveZeroPos_Click");
            Assert.True(device.WaitLog(line => line.Contains("(motor zero"), 5000));
            f.Call("exitMotorMode_Click");
            Assert.True(device.WaitLog(line => line.Contains("(motor mode off"), 5000));
            // After zeroing and leaving motor mode, the next reply brings the shown position back
            // to about 0.
            Assert.True(FormFixture.Wait(() => Math.Abs(Shown()) < 0.001f, 5000), f.Text("Position"));
        }
    }

    [Fact]
    public void RepeatedSendingAddsPointsUntilStopped()
    {
        using (Device device = new Device())
        {
            Start(device);
            // With CANSend checked, SendCAN_Click starts repeating instead of sending once. The
            // finally block unchecks it because the form outlives this test.
            f.Ui(() => f.Get<CheckBox>("CANSend").Checked = true);
            try
            {
                f.Call("enterMotorMode_Click");
                f.SetText("MIT_pos", "2");
                f.SetText("MIT_KP", "5");
                f.Call("SendCAN_Click");
                // While repeating, the button reads 停止. Pressing it again stops the repetition and
                // turns it back to 发送.
                Assert.Equal("停止", f.Text("SendCAN"));
                Assert.True(device.WaitLog(line => line.StartsWith("can tx id 1 std count 1000 "), 5000));
                // FreamStatistics resends every 500 ms while the button says 停止.
                Assert.True(device.WaitLog(line => line.StartsWith("can tx id 1 std count 500 "), 5000));
                int before = Points();
                // More than 100 new points within 5 s shows that replies keep being plotted while
                // the frame repeats.
                Assert.True(FormFixture.Wait(() => Points() > before + 100, 5000));
                // 更新数据 hands new values to the frame being resent.
                f.SetText("MIT_pos", "");
                f.SetText("MIT_pos", "-3");
                f.Call("UpdateData_Click");
                Assert.True(device.WaitLog(line => line.Contains("(motor mit p -3.000"), 5000));

                f.Call("SendCAN_Click");
                Assert.Equal("发送", f.Text("SendCAN"));
                Assert.True(device.WaitLog(line => line == "can stop (repetition stopped)", 5000));
                // The 700 ms let frames already in flight, and at most one more 500 ms resend
                // tick, be plotted before the count is taken. The 1500 ms that follow must then
                // add no point.
                Thread.Sleep(700);
                int stopped = Points();
                Thread.Sleep(1500);
                Assert.Equal(stopped, Points());
            }
            finally
            {
                f.Ui(() => f.Get<CheckBox>("CANSend").Checked = false);
            }
        }
    }

    [Fact]
    public void PortDroppingWhileRepeatingResetsTheSendButton()
    {
        using (Device device = new Device())
        {
            Start(device);
            f.Ui(() => f.Get<CheckBox>("CANSend").Checked = true);
            try
            {
                f.Call("SendCAN_Click");
                Assert.Equal("停止", f.Text("SendCAN"));
                f.Ui(() => f.Get<SerialPort>("serialPort").Close());   // the port drops
                // Within 3 s of the port closing underneath it, the form must restore all three
                // captions to their idle text: the send button, the repeat box and the open-port
                // button.
                Assert.True(FormFixture.Wait(() => f.Text("SendCAN") == "发送", 3000));
                Assert.Equal("循环发送", f.Text("CANSend"));
                Assert.Equal("打开串口", f.Text("buttonOpenPort"));
            }
            finally
            {
                f.Ui(() => f.Get<CheckBox>("CANSend").Checked = false);
                f.Set("_canCtrlFlag", (byte)0);   // a drop leaves the resend flag raised; later tests open other ports
            }
        }
    }

    [Fact]
    public void ReadingTheIdsAfterSettingNewOnesShowsTheNewOnes()
    {
        using (Device device = new Device())
        {
            Start(device);
            try
            {
                f.SetText("SlaveID", "5");
                f.SetText("MasterID", "3");
                // button13 writes the boxes' IDs to the drive, as the device's "can ids set" line
                // confirms.
                f.Call("button13_Click");
                Assert.True(device.WaitLog(line => line.Contains("(can ids set slave 5 master 3)"), 5000));

                // The boxes go back to 1 and 0 before the read, so the only way they can show 5
                // and 3 is from the drive's reply.
                f.SetText("SlaveID", "1");
                f.SetText("MasterID", "0");
                // button12 reads the IDs, and the reply overwrites both boxes.
                f.Call("button12_Click");
                Assert.True(device.WaitLog(line => line.Contains("(can ids read slave 5 master 3)"), 5000));
                Assert.True(FormFixture.Wait(() => f.Text("SlaveID") == "5" && f.Text("MasterID") == "3", 5000));
            }
            finally
            {
                // Puts back the IDs that Start sets, since the form and its boxes carry over to
                // the next test.
                f.SetText("SlaveID", "1");
                f.SetText("MasterID", "0");
            }
        }
    }

    [Fact]
    public void AnEmptyOrPartNumberIsPassedOverOrRefusedAndNothingIsSent()
    {
        using (Device device = new Device())
        {
            Start(device);
            try
            {
                // Each edit packs the frame once all five boxes hold numbers; an empty box or a
                // lone '-' on the way to a new value is passed over.
                f.SetText("MIT_pos", "");
                f.SetText("MIT_pos", "-");
                f.SetText("MIT_pos", "-1");
                // The expected bytes are computed with the form's own float_to_uint. The check is
                // therefore on the first two bytes of _cansendata, high byte first, and does not
                // depend on the P_MIN or P_MAX values.
                ushort pos = (ushort)f.Invoke("float_to_uint", -1f, f.Form.P_MIN, f.Form.P_MAX, 16);
                Assert.Equal(new[] { (byte)(pos >> 8), (byte)pos }, f.Get<byte[]>("_cansendata").Take(2));

                // A lone '-' leaves the velocity box holding no number, so sending must be refused
                // with a message box.
                f.SetText("MIT_vel", "-");
                // Post is used instead of Call because the handler stays inside the message box.
                // WaitMessageBox closes the box and returns its text.
                f.Post("SendCAN_Click");
                Assert.Equal("数据输入有误，无法进行转换！", FormFixture.WaitMessageBox(5000));
                f.SetText("SlaveID", "");
                // The flag is cleared first so the later assertion shows that the refused ID write
                // left it down.
                f.Set("_readcanidflag", false);
                f.Post("button13_Click");
                Assert.Equal("数据输入有误，无法进行转换！", FormFixture.WaitMessageBox(5000));
                // This gives any frame that slipped out 300 ms to reach the device log before the
                // check that no tx line was logged.
                Thread.Sleep(300);
                lock (device.Log) Assert.DoesNotContain(device.Log, line => line.StartsWith("can tx"));
                Assert.Equal("发送", f.Text("SendCAN"));
                Assert.False(f.Get<bool>("_readcanidflag"));
            }
            finally
            {
                // Only SlaveID needs restoring. The MIT boxes are reset by Start in the next CAN
                // test.
                f.SetText("SlaveID", "1");
            }
        }
    }

    /// <summary>Runs a MIT box's key filter on a box holding text; true when the key is refused.</summary>
    bool Refused(string handler, string text, char key)
    {
        KeyPressEventArgs e = new KeyPressEventArgs(key);
        // The handler receives a fresh TextBox as sender, so the key is judged against the given
        // text and not against the form's own box.
        f.Invoke(handler, new TextBox { Text = text }, e);
        // A KeyPress filter refuses a key by setting Handled.
        return e.Handled;
    }

    [Theory]
    [InlineData("MIT_POS_TextBoxFloat_KeyPress", "1.5", '.', true)]   // a second '.'
    [InlineData("MIT_VEL_TextBoxFloat_KeyPress", "3", '-', true)]     // '-' not first
    [InlineData("MIT_KP_TextBoxFloat_KeyPress", "0", '5', true)]      // a digit after a lone "0"
    [InlineData("MIT_KD_TextBoxFloat_KeyPress", "4", '9', true)]      // 49 is past KD_MAX 5
    [InlineData("MIT_T_TextBoxFloat_KeyPress", "-1", '9', true)]      // -19 is past T_MIN -18
    [InlineData("MIT_POS_TextBoxFloat_KeyPress", "", 'a', true)]      // not a number key
    [InlineData("MIT_POS_TextBoxFloat_KeyPress", "", '-', false)]
    [InlineData("MIT_KP_TextBoxFloat_KeyPress", "0", '.', false)]
    [InlineData("MIT_T_TextBoxFloat_KeyPress", "-1", '8', false)]
    public void MitBoxesRefuseKeysThatBreakANumberInRange(string handler, string text, char key, bool refused)
    {
        Assert.Equal(refused, Refused(handler, text, key));
    }

    [Fact]
    public void FloatToUintAndBackStaysWithinOneStep()
    {
        var form = f.Form;
        foreach (var r in new[] { new { Min = form.P_MIN, Max = form.P_MAX, Bits = 16 }, new { Min = form.V_MIN, Max = form.V_MAX, Bits = 12 },
            new { Min = form.KP_MIN, Max = form.KP_MAX, Bits = 12 }, new { Min = form.KD_MIN, Max = form.KD_MAX, Bits = 12 }, new { Min = form.T_MIN, Max = form.T_MAX, Bits = 12 } })
        {
            // step is the value of one count: the range divided by 2^bits − 1. For example, 12
            // bits divide it into 4095 steps.
            float step = (r.Max - r.Min) / ((1 << r.Bits) - 1);
            // The values tested are both ends, the middle, a point at 0.3141 of the range that
            // falls between two counts, and 1.5.
            foreach (float x in new[] { r.Min, r.Max, (r.Min + r.Max) / 2, r.Min + (r.Max - r.Min) * 0.3141f, 1.5f })
            {
                ushort u = (ushort)f.Invoke("float_to_uint", x, r.Min, r.Max, r.Bits);
                float back = (float)f.Invoke("uint_to_float", (int)u, r.Min, r.Max, r.Bits);
                // The window is lopsided. A value may come back up to one step low but essentially
                // never above x, so the conversion must not round up. The 1.0001 and 0.0001
                // factors absorb float error.
                Assert.InRange(back, x - step * 1.0001f, x + step * 0.0001f);
            }
        }
    }
}
