using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using IAP_Download_USART;
using Xunit;

[Collection("Form1")]
public class CalibrationTests
{
    readonly FormFixture f;
    const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    public CalibrationTests(FormFixture fixture)
    {
        f = fixture;
    }

    static calibration_wave OpenWave()
    {
        return Application.OpenForms.Cast<Form>().ToList().OfType<calibration_wave>().FirstOrDefault(w => w.IsHandleCreated);
    }

    static Form Box(string text)
    {
        return Application.OpenForms.Cast<Form>().ToList().FirstOrDefault(form => form.GetType().Name == "MessageBoxForm"
            && form.IsHandleCreated && (string)form.GetType().GetField("msgbox_text", Any).GetValue(form) == text);
    }

    /// <summary>Waits for the message box with this text and closes it.</summary>
    static bool CloseBox(string text, int timeoutMs)
    {
        Form box = null;
        if (!FormFixture.Wait(() => (box = Box(text)) != null, timeoutMs))
        {
            return false;
        }
        box.BeginInvoke(new MethodInvoker(box.Close));
        return FormFixture.Wait(() => Box(text) == null, 5000);
    }

    [Fact]
    public void CollectsComputesAndSendsTheTableToTheDrive()
    {
        string table = Path.Combine(Path.GetTempPath(), "cal-table-" + Guid.NewGuid().ToString("N") + ".bin");
        using (Device device = new Device("--npp 3 --table " + table))
        {
            f.Open(device);
            f.SetText("textBox_receive", "");
            f.Click("calibration_button");
            // The pole-pair box stays open while the frames come in, as when a user reads it.
            Assert.True(FormFixture.Wait(() => Box("待校准电机极对数为：3") != null, 10000));
            calibration_wave wave = null;
            Assert.True(FormFixture.Wait(() => (wave = OpenWave()) != null, 30000));
            Assert.Equal(2 * 256 * 3, f.Ui(() => f.Get<List<float>>("_x1").Count));

            // 保存 hands the table to Form1.change_Text, which prints it and sends it in 18 packets.
            Button save = (Button)typeof(calibration_wave).GetField("button1", Any).GetValue(wave);
            wave.BeginInvoke(new Action(save.PerformClick));
            Assert.True(CloseBox("传输成功！", 30000));
            Assert.True(device.WaitLog(line => line.EndsWith("table saved " + table), 5000));
            wave.BeginInvoke(new Action(wave.Close));
            Assert.True(FormFixture.Wait(() => OpenWave() == null, 5000));
            Assert.True(CloseBox("待校准电机极对数为：3", 5000));

            string[] packets;
            lock (device.Log) packets = device.Log.Where(line => line.StartsWith("cal packet")).Select(line => string.Join(" ", line.Split(' ').Take(5))).ToArray();
            Assert.Equal(Enumerable.Range(0, 18).Select(i => "cal packet " + i + " flag " + (i == 17 ? 2 : 15)), packets);

            // The receive box ends with the table and eoffset; the drive got the same values.
            string text = f.Text("textBox_receive");
            string[] lines = text.Substring(text.LastIndexOf("校准数据")).Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries).Select(line => line.Trim()).ToArray();
            byte[] bytes = File.ReadAllBytes(table);
            File.Delete(table);
            Assert.Equal(1028, bytes.Length);
            Assert.Equal("eoffset", lines[257]);
            Assert.Equal(BitConverter.ToSingle(bytes, 1024).ToString(), lines[258]);
            for (int i = 0; i < 256; i++)
            {
                Assert.Equal(BitConverter.ToSingle(bytes, 4 * i).ToString(), lines[1 + i]);
            }
            Assert.Contains(Enumerable.Range(0, 256), i => BitConverter.ToSingle(bytes, 4 * i) > 1);
        }
    }

    /// <summary>
    /// A run as DataAnalysis stores it: err carries a bias and one ripple per turn, and the encoder
    /// reads zero a quarter turn away from the reference.
    /// </summary>
    static string[,] Run(int npp, double bias, double ripple)
    {
        int n = 256 * npp;
        string[,] array = new string[2 * n, 5];
        for (int cnt = 0; cnt < 2 * n; cnt++)
        {
            int step = cnt < n ? cnt : 2 * n - 1 - cnt;
            double refer = 2 * Math.PI * step / n;
            double err = bias + ripple * Math.Sin(refer);
            int raw = ((int)((refer + err) / (2 * Math.PI) * 16384) + 4096) & 16383;
            array[cnt, 0] = ((float)refer).ToString();
            array[cnt, 1] = ((float)(refer + err)).ToString();
            array[cnt, 2] = ((float)err).ToString();
            array[cnt, 3] = raw.ToString();
            array[cnt, 4] = cnt.ToString();
        }
        return array;
    }

    [Fact]
    public void TheTableFollowsTheRippleFromTheEncodersStartBin()
    {
        string[,] array = Run(2, 0.1, 0.01);
        float[] lut = null;
        float eoffset = float.NaN;
        using (calibration_wave wave = new calibration_wave(array, 2))
        {
            Action<float[], float, int, int, int, int> receive = (l, e, rawOffset, ind, rawF, rawB) => { lut = l; eoffset = e; };
            typeof(calibration_wave).GetField("_ChangeText", Any).SetValue(wave, receive);
            typeof(calibration_wave).GetMethod("button1_Click", Any).Invoke(wave, new object[] { null, EventArgs.Empty });
            // The four charts: the run, the table, the averaged ripple and the corrected angle.
            Assert.Equal(new[] { 1024, 256, 512, 512 }, new[] { wave.y1.Count, wave.y4.Count, wave.y5.Count, wave.y7.Count });
        }

        // The bias goes to eoffset in electrical radians (times npp), not into the table.
        Assert.Equal(0.2, eoffset, 3);
        Assert.Equal(256, lut.Length);
        Assert.True(Math.Abs(lut.Average()) < 0.5);
        // The table starts at the encoder's bin of the first sample; the ripple peaks a quarter
        // turn later and is lowest three quarters on, about 0.01 rad * 2/pi (the 256-point
        // average over half a turn) = 16.6 counts.
        int start = int.Parse(array[0, 3]) >> 6;
        int max = Array.IndexOf(lut, lut.Max());
        int min = Array.IndexOf(lut, lut.Min());
        Assert.InRange(max, (start + 64) % 256 - 2, (start + 64) % 256 + 2);
        Assert.InRange(min, (start + 192) % 256 - 2, (start + 192) % 256 + 2);
        Assert.InRange(lut.Max(), 15, 18);
        Assert.InRange(lut.Min(), -18, -15);
    }

    static void Queue(DM_TOOLS_USART.FIFO fifo, uint cnt)
    {
        byte[] frame = new byte[Marshal.SizeOf(typeof(calibtation_Fream))];
        BitConverter.GetBytes(cnt).CopyTo(frame, 16);
        fifo.WriteBuffer(frame, 0, frame.Length);
    }

    [Fact]
    public void FramesAreTakenInOrderAndOneOutOfOrderEndsTheCollection()
    {
        using (Device device = new Device())
        {
            f.Open(device);
            f.Set("calibrate_count", 0u);
            DM_TOOLS_USART.FIFO fifo = f.Get<DM_TOOLS_USART.FIFO>("calibrationFIFO");
            // The frame is queued while the lock is held, as scomReceiveData holds it while it
            // queues; DataAnalysis waits for it instead of taking its previous frame again.
            lock (fifo)
            {
                Queue(fifo, 0);
                f.Set("_calibrateFlag", true);
                Thread.Sleep(300);
            }
            Assert.True(FormFixture.Wait(() => f.Get<uint>("calibrate_count") == 1, 5000));
            Assert.True(FormFixture.Wait(() => f.Get<DM_TOOLS_USART.FIFO>("serialPortRxFIFO").DataCount == 0, 5000));
            Assert.Null(Box("数据传输失败！"));
            Assert.True(f.Get<bool>("_calibrateFlag"));

            lock (fifo)
            {
                Queue(fifo, 2);
            }
            Assert.Equal("数据传输失败！", FormFixture.WaitMessageBox(10000));
            Assert.False(f.Get<bool>("_calibrateFlag"));
            Assert.False(f.Get<bool>("calibrateDataReady"));
        }
    }

    /// <summary>Hands a table to Form1 as the calibration window's 保存 does; DataAnalysis sends it.</summary>
    void Save()
    {
        f.Ui(() => f.Form.change_Text(new float[256], 0f, 0, 0, 0, 0));
    }

    [Fact]
    public void WithNoAcknowledgementTheTransferEndsAfterOneTimedBox()
    {
        using (Pty pty = new Pty())
        {
            f.Open(pty);
            pty.Listen();
            // The drive is silent: it answers neither ESC and 's' nor the packet.
            Save();
            string text = "设备无应答，传输失败！！" + Environment.NewLine + "该窗口即将自动退出！";
            Assert.True(FormFixture.Wait(() => Box(text) != null, 5000));
            Assert.True(FormFixture.Wait(() => Box(text) == null, 5000));
            Assert.True(FormFixture.Wait(() => !f.Get<bool>("sendCalibrateDataFlag"), 1000));
            Thread.Sleep(500);
            Assert.Null(Box(text));
            lock (pty.Got) Assert.Equal(2 + 64, pty.Got.Count);   // ESC, 's' and packet 0 alone
        }
    }

    [Fact]
    public void AWrongAcknowledgementEndsTheTransfer()
    {
        using (Pty pty = new Pty())
        {
            f.Open(pty);
            pty.Listen();
            Save();
            pty.Reply(Pty.Setup, (byte)'\n');
            pty.Reply(new byte[] { 0x0F, 0x00 }, 100, 5);   // packet 0 (flag, index) gets index 5's answer
            Assert.True(CloseBox("接收失败！", 5000));
            Assert.True(FormFixture.Wait(() => !f.Get<bool>("sendCalibrateDataFlag"), 1000));
            Thread.Sleep(500);
            Assert.Null(Box("传输成功！"));
            lock (pty.Got) Assert.Equal(2 + 64, pty.Got.Count);
        }
    }

    [Fact]
    public void AnEmptyPolePairBoxTakesTheDrivesPolePairs()
    {
        using (Pty pty = new Pty())
        {
            f.Open(pty);
            pty.Listen();
            f.SetText("polepairs", "");
            try
            {
                f.Click("calibration_button");
                pty.Reply(new[] { (byte)'U', (byte)'c' }, (byte)'c', 2, 0, 0, 0, (byte)'U');
                Assert.True(CloseBox("待校准电机极对数为：2", 5000));
                Assert.Equal(2, f.Get<int>("npp"));
            }
            finally
            {
                f.Set("_calibrateFlag", false);
                f.SetText("polepairs", f.AtStart["polepairs"]);
            }
        }
    }
}
