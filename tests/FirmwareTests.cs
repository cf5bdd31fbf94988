/*
 * Tests firmware download on the shared Form1. One test sends a random image to a Device and
 * compares it with what the device saved. Another stalls a download on a pty the test holds and
 * checks the port still closes. A third checks the frame that package builds. ChooseFile answers
 * the form's file dialog by finding it among the open forms.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[Collection("Form1")]
public class FirmwareTests
{
    readonly FormFixture f;

    public FirmwareTests(FormFixture fixture)
    {
        f = fixture;
    }

    /// <summary>Presses 打开文件 and answers the file dialog with the given path.</summary>
    void ChooseFile(string path)
    {
        // Posted rather than called, because the handler does not return while the dialog is open.
        IAsyncResult handler = f.Post("buttonOpenFile_Click");
        Form dialog = null;
        Assert.True(FormFixture.Wait(() => (dialog = Application.OpenForms.Cast<Form>().ToList()
            .FirstOrDefault(form => form.GetType().Name == "DialogForm" && form.Visible)) != null, 10000));
        dialog.BeginInvoke(new Action(() =>
        {
            // The first plain ComboBox with empty text receives the path. Then Open is clicked,
            // both on the dialog's own thread.
            dialog.Controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.Text == "").Text = path;
            dialog.Controls.OfType<Button>().First(b => b.Text == "Open").PerformClick();
        }));
        Assert.True(handler.AsyncWaitHandle.WaitOne(10000));
    }

    [Fact]
    public void DownloadsTheChosenImageThroughTheBootloader()
    {
        // Seed 5 gives the same 20000 bytes on every run.
        byte[] image = new byte[20000];
        new Random(5).NextBytes(image);
        string file = Path.GetTempFileName() + ".bin";
        string received = Path.GetTempFileName();
        File.WriteAllBytes(file, image);
        using (Device device = new Device("--image " + received))
        {
            f.Open(device);
            ChooseFile(file);
            f.Call("buttonDownload_Click");
            Assert.True(device.WaitLog(line => line == "boot done", 20000));
            // _downloadmode is read on the UI thread and must fall back to false once the transfer
            // has ended.
            Assert.True(FormFixture.Wait(() => !f.Ui(() => f.Get<bool>("_downloadmode")), 10000));
            // This image must arrive as exactly three frames that passed their CRC check.
            Assert.Equal(3, device.Log.Count(line => line.StartsWith("boot frame") && line.EndsWith("crc ok")));
            Assert.Equal(image, File.ReadAllBytes(received));
        }
    }

    [Fact]
    public void ThePortClosesWhileADownloadIsStalled()
    {
        string file = Path.GetTempFileName() + ".bin";
        File.WriteAllBytes(file, new byte[1024 * 1024]);
        bool stop = false;
        using (Pty pty = new Pty())
        {
            f.Open(pty);
            ChooseFile(file);
            // The drive answers the bootloader request, then says OK on and on but reads nothing,
            // so the frames back up until the program's writes time out.
            IAsyncResult download = f.Post("buttonDownload_Click");
            // The pty may only claim bootloader mode after the handler has raised _download.
            Assert.True(FormFixture.Wait(() => f.Get<bool>("_download"), 5000));
            pty.Write(Encoding.ASCII.GetBytes("Enter Bootloader mode\r\n"));
            Assert.True(download.AsyncWaitHandle.WaitOne(5000));
            Assert.True(f.Get<bool>("_downloadmode"));
            // OK is sent every 30 ms from a second thread. Listen is never called, so nothing the
            // form writes is read and the pty backs up.
            Thread ok = new Thread(() =>
            {
                while (!stop)
                {
                    Thread.Sleep(30);
                    pty.Write((byte)'O', (byte)'K');
                }
            });
            ok.Start();
            try
            {
                Thread.Sleep(2000);
                // The receive thread shows each timed-out write in two boxes before it goes on.
                IAsyncResult close = f.Post("buttonOpenPort_Click");
                // Each poll closes one open message box, if any, since the receive thread shows
                // them while writes time out. The wait passes once no box was open and the close
                // handler has finished.
                Assert.True(FormFixture.Wait(() => FormFixture.CloseMessageBox() == null && close.IsCompleted, 10000));
                Assert.False(f.Ui(() => f.Get<System.IO.Ports.SerialPort>("serialPort").IsOpen));
            }
            finally
            {
                stop = true;
                ok.Join();
                // Clears the download flag and the received text the stalled run leaves on the
                // shared form.
                f.Set("_downloadmode", false);
                f.Set("saveReceiveData", "");
                File.Delete(file);
            }
        }
    }

    [Fact]
    public void PackageFramesThePayloadWithItsCrc8()
    {
        byte[] payload = System.Text.Encoding.ASCII.GetBytes("123456789");
        byte[] frame = (byte[])f.Invoke("package", payload, (byte)2);
        // The expected header is 0x23, command 2, 0x23 again, then 9 and 0 for the payload length.
        // The payload follows, and the last byte, 0xA1, is the CRC expected for the input
        // "123456789".
        Assert.Equal(new byte[] { 0x23, 2, 0x23, 9, 0 }, frame.Take(5).ToArray());
        Assert.Equal(payload, frame.Skip(5).Take(9).ToArray());
        Assert.Equal(0xA1, frame[14]);
        Assert.Equal(15, frame.Length);
    }
}
