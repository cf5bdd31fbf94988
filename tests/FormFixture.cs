using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using IAP_Download_USART;
using Xunit;

[CollectionDefinition("Form1")]
public class Form1Collection : ICollectionFixture<FormFixture> { }

/// <summary>
/// One Form1 for the whole run, shown on its own UI thread (closing it would end the process).
/// Tests reach its private controls and handlers by name, as the designer wires them.
/// </summary>
public class FormFixture
{
    public readonly Form1 Form;
    const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

    public FormFixture()
    {
        Form1 form = null;
        ManualResetEventSlim shown = new ManualResetEventSlim();
        Thread ui = new Thread(() =>
        {
            form = new Form1();
            form.Shown += (s, e) => shown.Set();
            Application.Run(form);
        });
        ui.SetApartmentState(ApartmentState.STA);
        ui.IsBackground = true;
        ui.Start();
        // Form1_Load says "无可用串口" when the machine has no serial port at all.
        Assert.True(Wait(() => { if (!shown.IsSet) CloseMessageBox(); return shown.IsSet; }, 60000));
        Form = form;
        // Later tests open ports and clear the box, so the start state is kept here.
        foreach (string name in new[] { "comboBoxBaudrate", "DataBit", "StopBit", "CheckBit", "polepairs", "textBox_receive" })
        {
            AtStart[name] = Text(name);
        }
    }

    public readonly Dictionary<string, string> AtStart = new Dictionary<string, string>();

    public T Get<T>(string name)
    {
        return (T)typeof(Form1).GetField(name, Any).GetValue(Form);
    }

    public void Set(string name, object value)
    {
        Ui(() => typeof(Form1).GetField(name, Any).SetValue(Form, value));
    }

    public void Ui(Action action)
    {
        Ui(() => { action(); return true; });
    }

    /// <summary>Runs on the UI thread; fails instead of hanging when a message box holds it.</summary>
    public T Ui<T>(Func<T> func)
    {
        IAsyncResult result = Form.BeginInvoke(func);
        if (!result.AsyncWaitHandle.WaitOne(30000))
        {
            throw new TimeoutException("UI thread held by: " + CloseMessageBox());
        }
        return (T)Form.EndInvoke(result);
    }

    /// <summary>Runs a handler on the UI thread without waiting, for handlers that may show a box.</summary>
    public IAsyncResult Post(string handler, EventArgs e = null)
    {
        MethodInfo method = typeof(Form1).GetMethod(handler, Any);
        return Form.BeginInvoke(new Action(() => method.Invoke(Form, new object[] { null, e })));
    }

    public void Call(string handler, EventArgs e = null)
    {
        MethodInfo method = typeof(Form1).GetMethod(handler, Any);
        Ui(() => method.Invoke(Form, new object[] { null, e }));
    }

    public object Invoke(string method, params object[] args)
    {
        return Ui(() => typeof(Form1).GetMethod(method, Any).Invoke(Form, args));
    }

    public void Click(string button)
    {
        Button b = Get<Button>(button);
        Form.BeginInvoke(new Action(b.PerformClick));
    }

    public string Text(string control)
    {
        Control c = Get<Control>(control);
        return Ui(() => c.Text);
    }

    public void SetText(string control, string text)
    {
        Control c = Get<Control>(control);
        Ui(() => c.Text = text);
    }

    public static bool Wait(Func<bool> condition, int timeoutMs)
    {
        Stopwatch watch = Stopwatch.StartNew();
        while (watch.ElapsedMilliseconds < timeoutMs)
        {
            if (condition())
            {
                return true;
            }
            Thread.Sleep(20);
        }
        return condition();
    }

    /// <summary>Closes the first open message box and returns its text, or null when none is open.</summary>
    public static string CloseMessageBox()
    {
        Form box;
        try
        {
            box = Application.OpenForms.Cast<Form>().ToList().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm" && f.IsHandleCreated);
        }
        catch (InvalidOperationException)
        {
            return null;
        }
        if (box == null)
        {
            return null;
        }
        string text = (string)box.GetType().GetField("msgbox_text", Any).GetValue(box);
        box.BeginInvoke(new MethodInvoker(box.Close));
        Wait(() => !Application.OpenForms.Cast<Form>().ToList().Contains(box), 5000);
        return text;
    }

    public static string WaitMessageBox(int timeoutMs)
    {
        string text = null;
        Wait(() => (text = CloseMessageBox()) != null, timeoutMs);
        return text;
    }

    /// <summary>Opens the port of a device stand-in through the port list and the open button.</summary>
    public void Open(Device device)
    {
        device.Closing = Close;
        Open(device.Port);
    }

    public void Open(Pty pty)
    {
        pty.Closing = Close;
        Open(pty.Port);
    }

    void Open(string port)
    {
        Close();
        Call("buttonFresh_Click");
        ComboBox ports = Get<ComboBox>("comboBoxPort");
        Ui(() => ports.SelectedItem = port);
        Assert.Equal(port, Ui(() => (string)ports.SelectedItem));
        Call("buttonOpenPort_Click");
        Assert.True(Ui(() => Get<System.IO.Ports.SerialPort>("serialPort").IsOpen));
    }

    public void Close()
    {
        if (Ui(() => Get<System.IO.Ports.SerialPort>("serialPort").IsOpen))
        {
            Call("buttonOpenPort_Click");
        }
    }
}

/// <summary>
/// The drive stand-in of stubs/device behind its own socat pty pair, linked as /dev/ttyUSB&lt;n&gt;.
/// </summary>
public sealed class Device : IDisposable
{
    public readonly string Port;
    public readonly List<string> Log = new List<string>();
    readonly Process socat;
    readonly Process device;
    static int next = 10;

    public static string Root
    {
        get
        {
            DirectoryInfo dir = new DirectoryInfo(Path.GetDirectoryName(typeof(Device).Assembly.Location));
            while (!Directory.Exists(Path.Combine(dir.FullName, "stubs")))
            {
                dir = dir.Parent;
            }
            return dir.FullName;
        }
    }

    public Device(string options = "")
    {
        int n;
        do
        {
            n = Interlocked.Increment(ref next);
        }
        while (File.Exists("/dev/ttyUSB" + n));
        Port = "/dev/ttyUSB" + n;
        string end = Path.Combine(Path.GetTempPath(), "drive" + n + "-" + Process.GetCurrentProcess().Id);
        socat = Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=" + Port + " pty,raw,echo=0,link=" + end) { UseShellExecute = false });
        Assert.True(FormFixture.Wait(() => File.Exists(Port) && File.Exists(end), 5000));
        ProcessStartInfo info = new ProcessStartInfo("mono", Path.Combine(Root, "stubs/device/bin/Debug/net48/device.exe") + " " + end + " " + options)
        {
            UseShellExecute = false,
            RedirectStandardOutput = true
        };
        device = Process.Start(info);
        device.OutputDataReceived += (s, e) => { if (e.Data != null) lock (Log) Log.Add(e.Data); };
        device.BeginOutputReadLine();
        Assert.True(WaitLog(line => line.StartsWith("device ready"), 10000));
    }

    public bool WaitLog(Func<string, bool> match, int timeoutMs)
    {
        return FormFixture.Wait(() => { lock (Log) return Log.Any(match); }, timeoutMs);
    }

    /// <summary>Closes the program's port before the stand-in goes away.</summary>
    public Action Closing;

    public void Dispose()
    {
        if (Closing != null)
        {
            Closing();
        }
        try { device.Kill(); } catch (InvalidOperationException) { }
        try { socat.Kill(); } catch (InvalidOperationException) { }
        device.WaitForExit(2000);
        socat.WaitForExit(2000);
    }
}

/// <summary>
/// A pty whose slave is linked as /dev/ttyUSB&lt;n&gt;; the test holds the master and answers as the
/// drive, for the answers a working drive never gives.
/// </summary>
public sealed class Pty : IDisposable
{
    [DllImport("libc")] static extern int posix_openpt(int flags);
    [DllImport("libc")] static extern int grantpt(int fd);
    [DllImport("libc")] static extern int unlockpt(int fd);
    [DllImport("libc")] static extern IntPtr ptsname(int fd);
    [DllImport("libc")] static extern int symlink(string target, string path);
    [DllImport("libc")] static extern IntPtr read(int fd, byte[] buf, IntPtr count);
    [DllImport("libc")] static extern IntPtr write(int fd, byte[] buf, IntPtr count);
    [DllImport("libc")] static extern int close(int fd);

    public readonly string Port;
    /// <summary>What the program has sent, collected by a thread of its own.</summary>
    public readonly List<byte> Got = new List<byte>();
    readonly int master;
    readonly Thread reader;
    static int next = 100;

    public Pty()
    {
        master = posix_openpt(2 | 0x100);   // O_RDWR | O_NOCTTY
        Assert.True(master >= 0 && grantpt(master) == 0 && unlockpt(master) == 0);
        do
        {
            Port = "/dev/ttyUSB" + Interlocked.Increment(ref next);
        }
        while (File.Exists(Port));
        Assert.Equal(0, symlink(Marshal.PtrToStringAnsi(ptsname(master)), Port));
        reader = new Thread(() =>
        {
            byte[] buf = new byte[4096];
            int n;
            // Ends when the program closes its port: the master then reads EIO.
            while ((n = (int)read(master, buf, (IntPtr)buf.Length)) > 0) lock (Got) Got.AddRange(buf.Take(n));
        });
        reader.IsBackground = true;
    }

    /// <summary>Starts collecting what the program sends; a drive that reads nothing never calls it.</summary>
    public void Listen()
    {
        reader.Start();
    }

    public void Write(params byte[] bytes)
    {
        write(master, bytes, (IntPtr)bytes.Length);
    }

    /// <summary>Waits, polling each millisecond, until the program has sent these bytes.</summary>
    public bool Seen(params byte[] bytes)
    {
        Stopwatch watch = Stopwatch.StartNew();
        while (watch.ElapsedMilliseconds < 10000)
        {
            lock (Got)
            {
                for (int i = 0; i + bytes.Length <= Got.Count; i++)
                {
                    if (Got.Skip(i).Take(bytes.Length).SequenceEqual(bytes)) return true;
                }
            }
            Thread.Sleep(1);
        }
        return false;
    }

    /// <summary>Waits for a request, then writes the drive's reply.</summary>
    public void Reply(byte[] request, params byte[] reply)
    {
        Assert.True(Seen(request));
        Write(reply);
    }

    /// <summary>ESC and 's', which a drive answers before the program drains its reply and asks in binary.</summary>
    public static readonly byte[] Setup = { 0x1B, (byte)'s' };

    /// <summary>Closes the program's port before the master goes away.</summary>
    public Action Closing;

    public void Dispose()
    {
        if (Closing != null)
        {
            Closing();
        }
        // A reader still blocked would read whatever later takes the master's number.
        if (!reader.IsAlive || reader.Join(2000))
        {
            close(master);
        }
        File.Delete(Port);
    }
}
