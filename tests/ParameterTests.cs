/*
 * Tests the shared Form1's parameter tab against a Device. Covered areas are reading and writing
 * all parameters, the control-mode panels and editable gains, motor parameter read and measure,
 * and the version labels. Read and Write count the device's esc_inf log lines before pressing a
 * button, so each wait needs a line added by this press rather than one left by an earlier step.
 * Buttons are pressed with Click, which posts PerformClick, because write handlers end in a
 * message box that would hold the UI thread. The last test uses a pty to split a version reply in
 * two.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

/// <summary>Jobs 7, 8, 9: motor parameters, drive parameters with the control mode, versions.</summary>
[Collection("Form1")]
public class ParameterTests
{
    readonly FormFixture f;

    public ParameterTests(FormFixture fixture)
    {
        f = fixture;
        // xUnit builds this class once per test, so every test starts with tabPage4 selected.
        f.Ui(() => f.Get<TabControl>("tabControl1").SelectedTab = f.Get<TabPage>("tabPage4"));
    }

    static int Count(Device device, string prefix)
    {
        // Log is filled from the device's output thread, so it is locked while counted.
        lock (device.Log) return device.Log.Count(line => line.StartsWith(prefix));
    }

    static string Last(Device device, string prefix)
    {
        lock (device.Log) return device.Log.Last(line => line.StartsWith(prefix));
    }

    /// <summary>Empties one box the read fills, presses the read button and waits until the box shows a value.</summary>
    void Read(Device device, string button, string filled)
    {
        int reads = Count(device, "esc_inf read");
        f.SetText(filled, "");
        f.Click(button);
        // The lambda ignores its line and recounts, so any new read line satisfies it.
        Assert.True(device.WaitLog(line => Count(device, "esc_inf read") > reads, 5000));
        // Because the box was emptied first, non-empty text can only come from this read.
        Assert.True(FormFixture.Wait(() => f.Text(filled) != "", 5000));
    }

    /// <summary>Presses a write button and waits for its answer box and the stand-in's log line.</summary>
    string Write(Device device, string button, string kind)
    {
        int writes = Count(device, "esc_inf write " + kind);
        f.Click(button);
        // The success box must be closed before the log is checked. A missing box fails here.
        Assert.Equal("参数写入成功！", FormFixture.WaitMessageBox(5000));
        // One second is enough because the box appears only after the write has been answered.
        Assert.True(device.WaitLog(line => Count(device, "esc_inf write " + kind) > writes, 1000));
        return Last(device, "esc_inf write " + kind);
    }

    [Fact]
    public void ReadAllFillsEveryFieldAndWriteAllChangesTheControlMode()
    {
        // The device is started with --npp 14, so POLE must read back as 14.
        using (Device device = new Device("--npp 14"))
        {
            f.Open(device);
            f.Call("linkLabel1_LinkClicked");
            Read(device, "ReadAllParam", "KT_OUT_Value");
            var expected = new[]
            {
                Tuple.Create("I_BW", 1000f), Tuple.Create("KP_ASR", 0.02f), Tuple.Create("KI_ASR", 0.002f),
                Tuple.Create("KP_APR", 30f), Tuple.Create("KI_APR", 0f), Tuple.Create("POLE", 14f),
                Tuple.Create("GearRatio", 1f), Tuple.Create("ESC_ID", 1f), Tuple.Create("MST_ID", 0f),
                Tuple.Create("CANTIMEOUT", 1000f), Tuple.Create("UV_Value", 10f), Tuple.Create("OV_Value", 32f),
                Tuple.Create("OT_Value", 80f), Tuple.Create("OC_Value", 0.98f), Tuple.Create("MAX_SPD", 200f),
                Tuple.Create("ACC_SPEED", 20f), Tuple.Create("DEC_SPEED", -20f), Tuple.Create("PMAX_Value", 12.5f),
                Tuple.Create("VMAX_Value", 45f), Tuple.Create("TMAX_Value", 18f), Tuple.Create("KT_OUT_Value", 0.6f)
            };
            foreach (var field in expected)
            {
                // Name and text are joined so that a failed comparison shows which field differs.
                Assert.Equal(field.Item1 + "=" + field.Item2.ToString(), field.Item1 + "=" + f.Text(field.Item1));
            }
            // Resistance is shown scaled by 1000 as mR, so 0.35 becomes 350 mR. Inductance is
            // scaled by 1000000 as uH, and flux linkage is shown unscaled in Wb.
            Assert.Equal((0.35f * 1000).ToString() + " mR", f.Text("MPPhaseResistance"));
            Assert.Equal((0.00012f * 1000000).ToString() + " uH", f.Text("MPPhaseInductance"));
            Assert.Equal(0.0065f.ToString() + " Wb", f.Text("MPFluxLinkage"));
            Assert.Equal(1, f.Ui(() => f.Get<ComboBox>("CtrMode").SelectedIndex));   // cmode 2
            Assert.True(f.Ui(() => f.Get<PictureBox>("ctrlmode2").Visible));

            // A new mode goes out with write all, after the notice to power the drive up again.
            f.Ui(() => f.Get<ComboBox>("CtrMode").SelectedIndex = 2);
            int writes = Count(device, "esc_inf write 55");
            f.Click("WriteAllParam");
            // Two boxes come up in an order the test does not fix, so both are closed and each
            // text is looked for.
            string[] boxes = { FormFixture.WaitMessageBox(5000), FormFixture.WaitMessageBox(5000) };
            Assert.Contains("电机模式修改之后，需要重新给驱动上电，参数才能生效！", boxes);
            Assert.Contains("参数写入成功！", boxes);
            Assert.True(device.WaitLog(line => Count(device, "esc_inf write 55") > writes, 1000));
            // Index 2 is sent as cmode 3, just as cmode 2 was read as index 1: the drive's mode is
            // the index plus one.
            Assert.Contains(" cmode 3 ", Last(device, "esc_inf write 55"));
            Read(device, "ReadAllParam", "KT_OUT_Value");
            Assert.Equal(2, f.Ui(() => f.Get<ComboBox>("CtrMode").SelectedIndex));
            Assert.True(f.Ui(() => f.Get<PictureBox>("ctrlmode3").Visible));
        }
    }

    [Fact]
    public void TheControlModeSelectsThePanelAndTheEditableGains()
    {
        string[] gains = { "I_BW", "KP_ASR", "KP_APR", "KI_ASR", "KI_APR" };
        // Row m lists the gains editable in mode m. Mode 0 allows I_BW only, mode 1 adds the two
        // proportional gains, mode 2 allows all five, and mode 3 allows none.
        string[][] editable =
        {
            new[] { "I_BW" },
            new[] { "I_BW", "KP_ASR", "KP_APR" },
            gains,
            new string[0]
        };
        for (int mode = 0; mode < 4; mode++)
        {
            int m = mode;
            f.Ui(() => f.Get<ComboBox>("CtrMode").SelectedIndex = m);
            for (int panel = 0; panel < 4; panel++)
            {
                int p = panel;
                // Exactly one panel is visible for mode m: ctrlmode(m+1).
                Assert.Equal(p == m, f.Ui(() => f.Get<PictureBox>("ctrlmode" + (p + 1)).Visible));
            }
            // Gains are filtered in their fixed order, so an extra editable box or a wrong order
            // fails the comparison.
            Assert.Equal(editable[m], gains.Where(g => !f.Ui(() => f.Get<TextBox>(g).ReadOnly)).ToArray());
        }
    }

    [Fact]
    public void AControlWriteIsReadBack()
    {
        using (Device device = new Device())
        {
            f.Open(device);
            Read(device, "ReadAllParam", "KT_OUT_Value");
            f.SetText("CANTIMEOUT", "500");
            // button4 is the control write, logged with kind 5A, and its line must carry the new
            // timeout.
            Assert.Contains(" timeout 500 ", Write(device, "button4", "5A"));
            Read(device, "ReadAllParam", "KT_OUT_Value");
            Assert.Equal("500", f.Text("CANTIMEOUT"));
        }
    }

    [Fact]
    public void ATuningWriteIsReadBackAlsoAfterAControlRead()
    {
        using (Device device = new Device())
        {
            f.Open(device);
            Read(device, "ReadAllParam", "KT_OUT_Value");
            // button8 reads the tuning gains.
            Read(device, "button8", "I_BW");
            f.SetText("KP_ASR", "0.05");
            // button11 is the tuning write, logged with kind 51.
            Assert.Contains(" kp_asr 0.05 ", Write(device, "button11", "51"));
            Read(device, "button8", "I_BW");
            Assert.Equal(0.05f.ToString(), f.Text("KP_ASR"));

            // A control read through button3 comes in between. The next tuning write must still be
            // read back with its new value.
            Read(device, "button3", "CANTIMEOUT");
            f.SetText("KP_ASR", "0.07");
            Assert.Contains(" kp_asr 0.07 ", Write(device, "button11", "51"));
            Read(device, "button8", "I_BW");
            Assert.Equal(0.07f.ToString(), f.Text("KP_ASR"));
        }
    }

    [Fact]
    public void AnEmptyFieldStopsTheWritesThatNeedIt()
    {
        using (Device device = new Device())
        {
            f.Open(device);
            Read(device, "ReadAllParam", "KT_OUT_Value");
            // With KI_ASR empty, both write-all and the tuning write must be refused with a box
            // and send nothing.
            f.SetText("KI_ASR", "");
            f.Post("WriteAllParam_Click");
            Assert.Equal("参数不能为空！", FormFixture.WaitMessageBox(5000));
            f.Post("button11_Click");
            Assert.Equal("参数不能为空！", FormFixture.WaitMessageBox(5000));
            // The 1.5 s wait lets any write that went out anyway appear in the log before the
            // count is checked.
            System.Threading.Thread.Sleep(1500);
            Assert.Equal(0, Count(device, "esc_inf write"));

            // The control write needs only the control fields.
            Assert.Contains(" timeout 1000 ", Write(device, "button4", "5A"));
        }
    }

    [Fact]
    public void MotorParametersAreReadAndMeasuredAgainWithTheirUnits()
    {
        using (Device device = new Device())
        {
            f.Open(device);
            // The read and the measure are each checked against the rs, ls and flux numbers the
            // device logged for that step.
            foreach (var step in new[] { Tuple.Create("readMPButton_Click", "param read"), Tuple.Create("MPreCalculateButton_Click", "param measure 1") })
            {
                f.Call("linkLabel1_LinkClicked");
                f.Call(step.Item1);
                Assert.True(device.WaitLog(line => line.StartsWith(step.Item2), 5000));
                Assert.True(FormFixture.Wait(() => f.Text("MPFluxLinkage") != "", 5000));
                string[] log = Last(device, step.Item2).Split(' ');
                // Each value follows its name in the space-split log line and is parsed with the
                // invariant culture. The expected label text is then built with the
                // current-culture ToString.
                Func<string, float> value = name => float.Parse(log[Array.IndexOf(log, name) + 1], System.Globalization.CultureInfo.InvariantCulture);
                Assert.Equal((value("rs") * 1000).ToString() + " mR", f.Text("MPPhaseResistance"));
                Assert.Equal((value("ls") * 1000000).ToString() + " uH", f.Text("MPPhaseInductance"));
                Assert.Equal(value("flux").ToString() + " Wb", f.Text("MPFluxLinkage"));
            }
        }
    }

    [Fact]
    public void VersionsFillBothLabels()
    {
        using (Device device = new Device())
        {
            f.Open(device);
            f.Call("linkLabel1_LinkClicked");
            f.Call("ReadVesion_Click");
            Assert.Equal("APP   ：2.1.0.5", f.Text("APPVersion"));
            Assert.Equal("Loader：1.0.2.3", f.Text("BootloaderVersion"));
        }
    }

    [Fact]
    public void AVersionReplyArrivingInTwoPiecesIsReadWhole()
    {
        using (Pty pty = new Pty())
        {
            f.Open(pty);
            pty.Listen();
            IAsyncResult read = f.Post("ReadVesion_Click");
            // The form first sends Setup. The pty answers with a newline, then waits for the
            // binary request 55 66 AA.
            pty.Reply(Pty.Setup, (byte)'\n');
            // The reply is sent without its last byte, and the 7 follows 30 ms later. The labels
            // must still show the whole version 3.4.5.7.
            pty.Reply(new byte[] { 0x55, 0x66, 0xAA }, 0x66, 1, 1, 1, 1, 3, 4, 5);
            Thread.Sleep(30);
            pty.Write(7);
            Assert.True(read.AsyncWaitHandle.WaitOne(5000));
            Assert.Equal("APP   ：3.4.5.7", f.Text("APPVersion"));
            Assert.Equal("Loader：1.1.1.1", f.Text("BootloaderVersion"));
        }
    }
}
