// Device.cs - a plain stand-in for the motor drive and its CAN bridge, for running and testing the
// program without hardware. It opens the device end of a socat pty pair and answers the serial
// protocol of shared/DESIGN.md; every answer is computed from its own state and what it receives
// (no recorded data, no unsolicited output). One log line per handled command goes to stdout.
//   mono device.exe <device-end-path> [--npp N] [--image FILE] [--table FILE]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

namespace DeviceStandIn
{
    static class Program
    {
        static int Main(string[] args)
        {
            string path = null, image = null, table = null; int npp = 7;
            for (int i = 0; i < args.Length; i++)
            {
                string a = args[i];
                if ((a == "--npp" || a == "--image" || a == "--table") && i + 1 < args.Length)
                {
                    string v = args[++i];
                    if (a == "--npp") npp = int.Parse(v, CultureInfo.InvariantCulture);
                    else if (a == "--image") image = v; else table = v;
                }
                else if (path == null && !a.StartsWith("--")) path = a;
                else { Console.Error.WriteLine("unknown argument " + a); return 2; }
            }
            if (path == null || npp < 1 || npp > 64)
            {
                Console.Error.WriteLine("usage: device.exe <device-end-path> [--npp N(1..64)] [--image FILE] [--table FILE]");
                return 2;
            }
            Console.SetOut(new StreamWriter(Console.OpenStandardOutput(), new UTF8Encoding(false)) { AutoFlush = true });
            return new Device(path, npp, image, table).Run();
        }
    }

    class Device
    {
        const int ByteTimeout = 1000;            // ms allowed between the bytes of one binary command
        const double PMIN = -12.5, PMAX = 12.5, VMIN = -45, VMAX = 45, KPMAX = 500, KDMAX = 5, TMIN = -18, TMAX = 18;
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        readonly string path, imageFile, tableFile;
        FileStream rd, wr;
        readonly object wlock = new object(), st = new object();
        readonly Queue<byte> inq = new Queue<byte>();
        bool eof;

        // State. ESC_INF (100 bytes, 25 fields of 4) is the one store for the drive parameters;
        // POLE (npp), ESC_ID (slave), MST_ID (master), Rs/Ls/Flux are read from and written to it.
        readonly byte[] esc = new byte[100];
        const int F_CMODE = 0, F_POLE = 6, F_ESCID = 8, F_MSTID = 9, F_RS = 18, F_LS = 19, F_FLUX = 20;
        int measureCount;
        bool motorMode;
        double pos, vel, tor;
        readonly byte[] calTable = new byte[1024];
        float eoffset;
        bool boot; int bootFrames; MemoryStream bootImage;
        ManualResetEvent calCancel, repCancel;   // running calibration stream / CAN repetition

        public Device(string path, int npp, string image, string table)
        {
            this.path = path; imageFile = image; tableFile = table;
            float[] start = { 0, 1000f, 0.02f, 0.002f, 30f, 0f, 0, 1f, 0, 0, 0,
                              10f, 32f, 80f, 0.98f, 200f, 20f, -20f, 0.35f, 0.00012f, 0.0065f, 12.5f, 45f, 18f, 0.6f };
            for (int i = 0; i < 25; i++) SetF(i, start[i]);
            SetU(F_CMODE, 2); SetU(F_POLE, (uint)npp); SetU(F_ESCID, 1); SetU(F_MSTID, 0); SetU(10, 1000);
        }

        uint GetU(int f) => BitConverter.ToUInt32(esc, f * 4);
        float GetF(int f) => BitConverter.ToSingle(esc, f * 4);
        void SetU(int f, uint v) => Array.Copy(BitConverter.GetBytes(v), 0, esc, f * 4, 4);
        void SetF(int f, float v) => Array.Copy(BitConverter.GetBytes(v), 0, esc, f * 4, 4);
        int Npp { get { uint p = GetU(F_POLE); return p >= 1 && p <= 64 ? (int)p : 7; } }

        static void Log(string s) { lock (Inv) Console.Out.WriteLine(s); }
        static string Hex(byte[] b, int off, int n) => string.Join(" ", b.Skip(off).Take(n).Select(x => x.ToString("X2")));
        static string F(double v) => v.ToString("0.0000", Inv);

        // ---- I/O: one reader thread fills a byte queue; all writes go through Send (one lock) ----
        public int Run()
        {
            try
            {
                rd = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1);
                wr = new FileStream(path, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1);
            }
            catch (Exception e) { Console.Error.WriteLine("cannot open " + path + ": " + e.Message); return 1; }
            new Thread(ReadLoop) { IsBackground = true, Name = "reader" }.Start();
            Log("device ready " + path + " npp " + Npp);
            while (true)
            {
                int b = Next(-1);
                if (b < 0) break;
                if (boot) BootByte(b); else Command(b);
            }
            Log("port closed");
            Environment.Exit(0);   // background threads (calibration, CAN repetition) end with it
            return 0;
        }

        void ReadLoop()
        {
            var buf = new byte[8192];
            while (true)
            {
                int n;
                try { n = rd.Read(buf, 0, buf.Length); } catch (IOException) { n = 0; }
                lock (inq)
                {
                    if (n <= 0) { eof = true; Monitor.PulseAll(inq); return; }
                    for (int i = 0; i < n; i++) inq.Enqueue(buf[i]);
                    Monitor.PulseAll(inq);
                }
            }
        }

        // Next byte; -1 on timeout (timeoutMs >= 0), -2 at end of input.
        int Next(int timeoutMs)
        {
            lock (inq)
            {
                DateTime end = DateTime.UtcNow.AddMilliseconds(timeoutMs);
                while (inq.Count == 0)
                {
                    if (eof) return -2;
                    if (timeoutMs < 0) Monitor.Wait(inq);
                    else
                    {
                        int left = (int)(end - DateTime.UtcNow).TotalMilliseconds;
                        if (left <= 0 || !Monitor.Wait(inq, left)) { if (inq.Count == 0) return eof ? -2 : -1; }
                    }
                }
                return inq.Dequeue();
            }
        }

        byte[] Take(int n, string what)
        {
            var r = new byte[n];
            for (int i = 0; i < n; i++)
            {
                int b = Next(ByteTimeout);
                if (b < 0) { Log($"timeout in {what} after {i} of {n} bytes, dropped"); return null; }
                r[i] = (byte)b;
            }
            return r;
        }

        void Send(byte[] b, int off, int n) { lock (wlock) { wr.Write(b, off, n); wr.Flush(); } }
        void Send(byte[] b) => Send(b, 0, b.Length);
        void Text(string s) => Send(Encoding.ASCII.GetBytes(s));

        // ---- top level ----
        void Command(int b)
        {
            switch (b)
            {
                case 0x1B: Escape(); break;
                case 0x55: Binary(); break;
                case 0x58: EnterBoot(); break;
                default: Letter(b); break;
            }
        }

        void Escape()
        {
            StopCal();
            lock (st) { motorMode = false; vel = 0; tor = 0; }
            Text("\r\n Commands:\r\n m - Motor Mode\r\n c - Calibrate Encoder\r\n s - Setup\r\n e - Display Encoder\r\n"
               + " z - Set Zero Position\r\n r - Exit to Menu\r\n esc - Exit to Menu\r\n");
            Log("menu esc");
        }

        void Letter(int b)
        {
            string s; char c = (char)b; double old = pos;
            lock (st)
            {
                switch (c)
                {
                    case 's': s = "\r\n Setup mode\r\n"; break;
                    case 'm': motorMode = true; s = "\r\n Entering Motor Mode\r\n"; break;
                    case 'z': s = "\r\n Saved new zero position: " + F(pos) + "\r\n"; pos = 0; break;
                    case 'e': s = "\r\n Mechanical position: " + F(pos) + " rad, velocity: " + F(vel) + " rad/s\r\n"; break;
                    case 'c': s = "\r\n Calibrating encoder\r\n"; break;
                    case 'r': motorMode = false; vel = 0; tor = 0; s = "\r\n Exit to menu\r\n"; break;
                    case '\r': case '\n': case ' ': case '\0': Log($"text ignored {b:X2}"); return;
                    default:
                        s = "\r\n Unknown command: " + (b >= 0x21 && b <= 0x7E ? c.ToString() : "0x" + b.ToString("X2")) + "\r\n";
                        break;
                }
            }
            Text(s);
            Log(s.StartsWith("\r\n Unknown") ? $"menu unknown {b:X2}" : "menu " + c + (c == 'z' ? " saved zero at " + F(old) : "")
                + (c == 'z' || c == 'm' || c == 'r' ? " motor " + (motorMode ? "on" : "off") + " pos " + F(pos) : ""));
        }

        void Binary()
        {
            int c;
            while ((c = Next(ByteTimeout)) == 0x55) { }   // 55 55 ...: the last 55 is the prefix
            if (c < 0) { Log("timeout after 55, dropped"); return; }
            switch (c)
            {
                case 0x63: Calibrate(); break;
                case 0x64: TablePacket(); break;
                case 0x65: MotorParam(); break;
                case 0x66: Versions(); break;
                case 0x67: EscInf(); break;
                case 0xAA: CanSend(); break;
                case 0x03:
                    var t = Take(2, "55 03");
                    if (t == null) return;
                    if (t[0] == 0xAA && t[1] == 0x55) CanStop(); else Log($"unknown 55 03 {Hex(t, 0, 2)}");
                    break;
                default: Log($"unknown 55 {c:X2}"); break;
            }
        }

        // ---- calibration: header now, then 2*256*npp frames of calibtation_Fream after ~50 ms ----
        void StopCal() { lock (st) { if (calCancel != null) calCancel.Set(); calCancel = null; } }

        void Calibrate()
        {
            StopCal();
            int npp = Npp, n = 256 * npp, total = 2 * n;
            var cancel = new ManualResetEvent(false);
            lock (st) calCancel = cancel;
            var h = new byte[6]; h[0] = 0x63; Array.Copy(BitConverter.GetBytes(npp), 0, h, 1, 4); h[5] = 0x55;
            Send(h);
            Log($"cal start npp {npp} frames {total}");
            new Thread(() =>
            {
                if (cancel.WaitOne(50)) { Log("cal stream cancelled at 0"); return; }
                const int per = 64;
                var chunk = new byte[per * 20];
                for (int i = 0; i < total; i += per)
                {
                    int k = Math.Min(per, total - i);
                    for (int j = 0; j < k; j++)
                    {
                        int cnt = i + j, step = cnt < n ? cnt : total - 1 - cnt;   // forward, then back
                        double refer = 2 * Math.PI * step / n;
                        double real = refer + 0.01 * Math.Sin(npp * refer) + 0.004 * Math.Sin(2 * refer);
                        double w = real % (2 * Math.PI); if (w < 0) w += 2 * Math.PI;
                        int raw = (int)(w / (2 * Math.PI) * 16384) & 16383;
                        int o = j * 20;
                        Array.Copy(BitConverter.GetBytes((float)refer), 0, chunk, o, 4);
                        Array.Copy(BitConverter.GetBytes((float)real), 0, chunk, o + 4, 4);
                        Array.Copy(BitConverter.GetBytes((float)(real - refer)), 0, chunk, o + 8, 4);
                        Array.Copy(BitConverter.GetBytes(raw), 0, chunk, o + 12, 4);
                        Array.Copy(BitConverter.GetBytes((uint)cnt), 0, chunk, o + 16, 4);
                    }
                    if (cancel.WaitOne(0)) { Log($"cal stream cancelled at {i}"); return; }
                    Send(chunk, 0, k * 20);
                }
                lock (st) if (calCancel == cancel) calCancel = null;
                Log($"cal stream done {total} frames");
            }) { IsBackground = true, Name = "calibration" }.Start();
        }

        void TablePacket()
        {
            var p = Take(62, "55 64");
            if (p == null) return;
            byte flag = p[60], index = p[61];
            string extra = "";
            if (index <= 16) Array.Copy(p, 0, calTable, index * 60, 60);
            else if (index == 17)
            {
                Array.Copy(p, 0, calTable, 1020, 4);
                eoffset = BitConverter.ToSingle(p, 4);
                extra = " eoffset " + eoffset.ToString("R", Inv);
                if (tableFile != null)
                {
                    File.WriteAllBytes(tableFile, calTable.Concat(p.Skip(4).Take(4)).ToArray());
                    extra += " table saved " + tableFile;
                }
            }
            else extra = " bad index, ignored";
            Send(new byte[] { 0x64, index });
            Log($"cal packet {index} flag {flag}{extra}");
        }

        // ---- parameters and versions ----
        void MotorParam()
        {
            int c = Next(ByteTimeout);
            if (c != 0xAA && c != 0x55) { Log(c < 0 ? "timeout after 55 65, dropped" : $"unknown 55 65 {c:X2}"); return; }
            if (c == 0x55) Thread.Sleep(300);
            var a = new byte[13]; a[0] = 0x65;
            string what;
            lock (st)
            {
                if (c == 0x55)
                {
                    int k = ++measureCount;
                    SetF(F_RS, (float)(GetF(F_RS) * (1 + 0.01 * k)));
                    SetF(F_LS, (float)(GetF(F_LS) * (1 + 0.005 * k)));
                    SetF(F_FLUX, (float)(GetF(F_FLUX) * (1 + 0.002 * k)));
                    what = "param measure " + k;
                }
                else what = "param read";
                Array.Copy(esc, F_RS * 4, a, 1, 12);
                what += $" rs {GetF(F_RS).ToString("R", Inv)} ls {GetF(F_LS).ToString("R", Inv)} flux {GetF(F_FLUX).ToString("R", Inv)}";
            }
            Send(a);
            Log(what);
        }

        void Versions()
        {
            int c = Next(ByteTimeout);
            if (c != 0xAA) { Log(c < 0 ? "timeout after 55 66, dropped" : $"unknown 55 66 {c:X2}"); return; }
            Send(new byte[] { 0x66, 1, 0, 2, 3, 2, 1, 0, 5 });
            Log("version read loader 1.0.2.3 app 2.1.0.5");
        }

        void EscInf()
        {
            int c = Next(ByteTimeout);
            if (c == 0xAA)
            {
                var a = new byte[102]; a[0] = 0x67; a[101] = 0xAA;
                lock (st) Array.Copy(esc, 0, a, 1, 100);
                Send(a);
                Log("esc_inf read" + EscSummary());
            }
            else if (c == 0x55 || c == 0x5A || c == 0x51)
            {
                var d = Take(100, $"55 67 {c:X2}");
                if (d == null) return;
                lock (st) Array.Copy(d, esc, 100);
                Send(new byte[] { 0x55, 0x67, (byte)c });
                Log($"esc_inf write {c:X2}" + EscSummary());
            }
            else Log(c < 0 ? "timeout after 55 67, dropped" : $"unknown 55 67 {c:X2}");
        }

        string EscSummary()
        {
            lock (st)
                return $" cmode {GetU(F_CMODE)} i_bw {GetF(1).ToString("R", Inv)} kp_asr {GetF(2).ToString("R", Inv)} pole {GetU(F_POLE)}"
                     + $" esc_id {GetU(F_ESCID)} mst_id {GetU(F_MSTID)} timeout {GetU(10)} rs {GetF(F_RS).ToString("R", Inv)} pmax {GetF(21).ToString("R", Inv)}";
        }

        // ---- bootloader ----
        void EnterBoot()
        {
            StopCal();
            boot = true; bootFrames = 0; bootImage = new MemoryStream();
            Text("\r\nEnter Bootloader mode\r\n");
            Log("boot enter");
        }

        static byte Crc8(byte[] d)
        {
            byte crc = 0;
            foreach (byte b in d)
            {
                crc ^= b;
                for (int i = 0; i < 8; i++) crc = (crc & 1) != 0 ? (byte)((crc >> 1) ^ 0x8C) : (byte)(crc >> 1);
            }
            return crc;
        }

        void BootByte(int b)
        {
            if (b == 0x1B) { boot = false; Log("boot leave (esc)"); Escape(); return; }
            if (b != 0x23) { Log($"boot skip {b:X2}"); return; }
            var h = Take(4, "boot frame header");
            if (h == null) return;
            int rem = h[0], len = h[2] | (h[3] << 8);
            if (h[1] != 0x23 || len == 0 || len > 8192) { Log($"boot bad header 23 {Hex(h, 0, 4)}, dropped"); Text("ERROR"); return; }
            var p = Take(len + 1, "boot frame payload");
            if (p == null) return;
            var payload = new byte[len]; Array.Copy(p, payload, len);
            bool ok = Crc8(payload) == p[len];
            Log($"boot frame {bootFrames++} rem {rem} len {len} crc {(ok ? "ok" : "bad")}");
            if (!ok) { Text("ERROR"); return; }
            bootImage.Write(payload, 0, len);
            Text("OK");
            if (rem != 0) return;
            byte[] img = bootImage.ToArray();
            if (imageFile != null) File.WriteAllBytes(imageFile, img);
            Log($"boot image {img.Length} bytes" + (imageFile != null ? " saved " + imageFile : ""));
            Thread.Sleep(200);
            Text("\r\nUpdate firmware completed\r\n");
            boot = false;
            Log("boot done");
        }

        // ---- CAN bridge: send frame 55 AA count(4) interval(2) type(1) id(4) len(1) data(8) ----
        void CanSend()
        {
            var f = Take(20, "can send frame");
            if (f == null) return;
            uint count = BitConverter.ToUInt32(f, 0);
            int interval = Math.Max(1, (int)BitConverter.ToUInt16(f, 4));
            byte type = f[6]; uint id = BitConverter.ToUInt32(f, 7); int len = Math.Min(8, (int)f[11]);
            var data = new byte[len]; Array.Copy(f, 12, data, 0, len);
            long reps = Math.Max(1L, count);
            Log($"can tx id {id:X} {(type == 1 ? "ext" : "std")} count {count} interval {BitConverter.ToUInt16(f, 4)} len {len} data {Hex(data, 0, len)}");
            var cancel = new ManualResetEvent(false);
            lock (st) { if (repCancel != null) repCancel.Set(); repCancel = reps > 1 ? cancel : null; }
            Bus(id, data, 1, reps);
            if (reps == 1) return;
            new Thread(() =>
            {
                for (long r = 2; r <= reps; r++)
                {
                    if (cancel.WaitOne(interval)) return;
                    Bus(id, data, r, reps);
                }
                lock (st) if (repCancel == cancel) repCancel = null;
                Log($"can repeat done {reps}");
            }) { IsBackground = true, Name = "can-repeat" }.Start();
        }

        void CanStop()
        {
            bool running;
            lock (st) { running = repCancel != null; if (running) repCancel.Set(); repCancel = null; }
            Log("can stop" + (running ? " (repetition stopped)" : ""));
        }

        // One frame on the simulated bus: the motor / ID service answers with at most one frame.
        void Bus(uint id, byte[] d, long rep, long reps)
        {
            byte[] ans = null; string what = null;
            lock (st)
            {
                uint slave = GetU(F_ESCID), master = GetU(F_MSTID);
                if (id == 0x7FF && d.Length >= 4 && ((d[0] == 0x55 && d[1] == 0 && d[2] == 0 && d[3] == 0xAA) || (d[0] == 0xAA && d[3] == 0x55)))
                {
                    if (d[0] == 0xAA) { SetU(F_ESCID, slave = d[1]); SetU(F_MSTID, master = d[2]); what = "set"; } else what = "read";
                    ans = Rx(0x7FF, new byte[] { 0x55, (byte)slave, (byte)master, 0xAA });
                    what = $"can ids {what} slave {slave} master {master}";
                }
                else if (id == slave && d.Length == 8)
                {
                    bool special = d.Take(7).All(x => x == 0xFF) && d[7] >= 0xFC && d[7] <= 0xFE;
                    if (special && d[7] == 0xFC) { motorMode = true; what = "motor mode on"; }
                    else if (special && d[7] == 0xFD) { motorMode = false; vel = 0; tor = 0; what = "motor mode off"; }
                    else if (special) { pos = 0; what = "motor zero"; }
                    else
                    {
                        double p = Dec((d[0] << 8) | d[1], 16, PMIN, PMAX), v = Dec((d[2] << 4) | (d[3] >> 4), 12, VMIN, VMAX);
                        double kp = Dec(((d[3] & 0xF) << 8) | d[4], 12, 0, KPMAX), kd = Dec((d[5] << 4) | (d[6] >> 4), 12, 0, KDMAX);
                        double t = Dec(((d[6] & 0xF) << 8) | d[7], 12, TMIN, TMAX);
                        what = $"motor mit p {F(p)} v {F(v)} kp {F(kp)} kd {F(kd)} t {F(t)}" + (motorMode ? "" : " (not in motor mode)");
                        if (motorMode)
                        {
                            tor = Math.Max(TMIN, Math.Min(TMAX, t + kp * (p - pos) + kd * (v - vel)));
                            pos = p; vel = v;
                        }
                    }
                    if (!motorMode) { vel = 0; tor = 0; }
                    int pi = Enc(pos, 16, PMIN, PMAX), vi = Enc(vel, 12, VMIN, VMAX), ti = Enc(tor, 12, TMIN, TMAX);
                    ans = Rx(master, new byte[] { (byte)slave, (byte)(pi >> 8), (byte)pi, (byte)(vi >> 4), (byte)(((vi & 0xF) << 4) | (ti >> 8)), (byte)ti });
                    what += $", feedback pos {F(pos)} vel {F(vel)} tor {F(tor)}";
                }
            }
            if (ans != null) Send(ans);
            string r = reps > 1 ? $" rep {rep}/{reps}" : "";
            Log(ans != null ? $"can rx id {BitConverter.ToUInt32(ans, 3):X} len {ans[2] & 0xF} data {Hex(ans, 7, ans[2] & 0xF)}{r} ({what})" : $"can no answer{r}");
        }

        static double Dec(int x, int bits, double min, double max) => x * (max - min) / ((1 << bits) - 1) + min;
        static int Enc(double x, int bits, double min, double max)
        {
            int m = (1 << bits) - 1;
            return (int)Math.Max(0, Math.Min(m, Math.Round((x - min) * m / (max - min))));
        }

        // CAN receive frame (16 bytes): AA, CMD 0x11 (received from the bus), len, CANID LE, 8 data, 55.
        static byte[] Rx(uint id, byte[] data)
        {
            var f = new byte[16];
            f[0] = 0xAA; f[1] = 0x11; f[2] = (byte)data.Length;
            Array.Copy(BitConverter.GetBytes(id), 0, f, 3, 4);
            Array.Copy(data, 0, f, 7, data.Length);
            f[15] = 0x55;
            return f;
        }
    }
}
