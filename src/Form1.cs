/*
 * This Windows Forms tool talks to a device over a serial port. It opens the port with settings
 * picked by the user and shows received bytes as text or hex. It loads a .bin file and starts a
 * download once the device answers with a bootloader banner. It also packs motor command values
 * into an 8-byte CAN frame. Worker methods do not touch controls directly: they store a value in a
 * field such as _textBox_receive or a counter, then start a short-lived thread that runs a
 * matching ...ThreadProcSafe method. The constructor starts several background threads that run
 * for the life of the form, and the byte counters and com_bit feed the bus speed figures.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.Timers;
using System.IO;
using System.Diagnostics;
using System.IO.Ports;
using System.Reflection;
using ZhengJuyin.UI;
using dmactool;

namespace IAP_Download_USART
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// When true, exceptions caught in UpdateText, buttonDownload_Click and OpenSelectedPort
        /// are shown in a message box; otherwise they are silently dropped.
        /// </summary>
        private bool _debug = true;

        private bool _formclosing = false;
        private bool _closing = false;
        /// <summary>
        /// buttonDownload_Click spins in a loop while this is true, so whatever sets it must clear
        /// it or the download click never proceeds.
        /// </summary>
        private bool _listening = false;
        /// <summary>
        /// Raised for the whole body of buttonDownload_Click and lowered on every exit path,
        /// including the exception handler.
        /// </summary>
        private bool _download = false;
        /// <summary>
        /// Set once the bootloader banner is recognised; while it is true, a further download click
        /// only pops up a message and returns.
        /// </summary>
        private bool _downloadmode = false;
        private bool _readversion = false;
        private bool _cansendflag = false;
        private uint _canslaveid = 0;
        private uint _canmasterid = 0;
        private int _updatecount = 0;
        private bool Automated_download = false;
        private int downloadcount = 0;

        private Thread SetAPPVersionThread;
        private Thread Setlabel_RXThread;
        private Thread Setlabel_TXThread;
        private Thread SetdownloadThread;
        private Thread SetuploadThread;
        private Thread SetprogressBar1Thread;
        private Thread SetlabelProcessThread;
        private Thread SettextBox_receiveThread;
        private Thread CleartextBox_receiveThread;
        private Thread SetbusRxSpeedThread;
        private Thread SetbusTxSpeedThread;
        private Thread SetRxProgressBarThread;
        private Thread SetTxProgressBarThread;
        private Thread buttonFreshThread;
        private Thread canSendbuttonFreshThread;
        private Thread PressBarUpdateThread;
        private Thread DisplayMPThread;
        private Thread DisplayALLMPThread;
        private Thread WriteALLMPThread;
        private Thread UpdatezGraph1WaveThread;
        private Thread CANPositionWaveUpdateThread;
        private Thread CANVelocityWaveUpdateThread;
        private Thread CANTorqueWaveUpdateThread;
        private Thread CANPositionReturnDataUpdateThread;
        private Thread CANVelocityReturnDataUpdateThread;
        private Thread CANTorqueReturnDataUpdateThread;

        private Thread CANIDUpdateThread;

        /// <summary>
        /// Value ranges for the MIT command fields; each pair is passed to float_to_uint with the
        /// bit width of the matching slot in _cansendata.
        /// </summary>
        public readonly float P_MIN = -12.5f;
        public readonly float P_MAX = 12.5f;
        public readonly float V_MIN = -45.0f;
        public readonly float V_MAX = 45.0f;
        public readonly float KP_MIN = 0.0f;
        public readonly float KP_MAX = 500.0f;
        public readonly float KD_MIN = 0.0f;
        public readonly float KD_MAX = 5.0f;
        public readonly float T_MIN = -18.0f;
        public readonly float T_MAX = 18.0f;

        private int _down = 0;
        private int _up = 0;
        private int _progressBar1 = 0;
        private int _busTXspeed = 0;
        private int _busRXspeed = 0;

        private string _labelProcess = "";
        private string _textBox_receive = "";
        private bool _buttonFresh = true;
        private string _pos_str = "";
        private string _vel_str = "";
        private string _tor_str = "";
             
        private MotorParameter _mp_t;
        private ESC_INF _esc_inf_t;

        private int _mode = 0;
        private ushort _timeinterval = 1;
        private int _LedIndex = 0;

        private bool _canwaveupdate = false;

        //所需要发送的数据
        int current_FileNumber = 1;  // 当前分割文件序号       
        /// <summary>
        /// Number of 8 KB chunks in the loaded file, rounded up by buttonOpenFile_Click.
        /// </summary>
        int nCount_FileNumber = 0;

        /// <summary>
        /// Length of the loaded file in bytes; zero means no file was chosen, and the download
        /// click then refuses to start.
        /// </summary>
        long totalFileLength = 0;
        /// <summary>
        /// Running byte totals for the bus speed figures. UpdateText adds each received length, and
        /// the download handshake adds each byte it writes.
        /// </summary>
        long nCount_Tx = 0;
        long nCount_Rx = 0;


        /// <summary>
        /// com_bit holds the number of line bits per character, including the start bit, as worked
        /// out in buttonOpenPort_Click.
        /// </summary>
        int com_bps = 0;    //波特率
        double com_bit = 0;     //有多少bit位

        /// <summary>
        /// Earlier snapshots of nCount_Tx and nCount_Rx, kept so a rate can be taken from the
        /// difference between two readings.
        /// </summary>
        long lastCount_Tx = 0;    //上一次发送的数量
        long lastCount_Rx = 0;    //上一次接收的数量





        string saveReceiveData = "";

        bool finishJob = false;
        bool send_pressed = false;
        byte[] currentSendFrame;
        /// <summary>
        /// Holds the whole selected file after buttonOpenFile_Click, read in one piece.
        /// </summary>
        byte[] readFileStream;

        //计数函数①声明为外部API函数       
        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        extern static short QueryPerformanceCounter(ref long x);
        /// <summary>
        /// Win32 high-resolution counter and its ticks-per-second frequency, declared as native
        /// imports.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        extern static short QueryPerformanceFrequency(ref long x);

        public Process p = new Process();

        public bool comOpenFlag = false;
        public bool _calibrateFlag = false;
        public bool _waitCalNppFlag = false;
        public bool sendCalibrateDataFlag = false;
        public bool calibrateDataReady = false;

        public bool _sendMPFlag = false;
        public bool _MPreCalculateFlag = false;

        public bool _ReadAllMPFlag = false;
        public bool _WriteAllMPFlag = false;

        public bool _WriteTuneMPFlag = false;
        public bool _ReadTuneMPFlag = false;

        public bool _ReadMPFlag = false;
        public bool _WriteMPFlag = false;

        /// <summary>
        /// True until the port-open button is first pressed, which clears the help text from the
        /// receive box once.
        /// </summary>
        public bool defaultTextFlag = true;

        string datafilePath;

        int npp = 0;

        uint calibrate_count = 0;

        public uint cmode_temp = 0;

        public uint canWave_X = 0;
        public uint _canWave_X_old = 0;
        /// <summary>
        /// Upper bound on the number of points kept for each CAN waveform.
        /// </summary>
        public readonly int CANWAVEPOINTNUM = 5000;   //CAN显示的波形点数

        //波形数据储存
        public List<float> x1 = new List<float>();
        public List<float> y1 = new List<float>();
        public List<float> y2 = new List<float>();
        public List<float> y3 = new List<float>();

        List<float> _x1 = new List<float>();
        List<float> _y1 = new List<float>();
        List<float> _x2 = new List<float>();
        List<float> _y2 = new List<float>();
        List<float> _x3 = new List<float>();
        List<float> _y3 = new List<float>();

        //FIFO（CAN 16MB缓存）
        DM_TOOLS_USART.FIFO canRxFIFO = new DM_TOOLS_USART.FIFO(16 * 1024 * 1024);
        //FIFO（串口文本与校准数据缓存）
        static DM_TOOLS_USART.FIFO serialPortRxFIFO = new DM_TOOLS_USART.FIFO(16 * 1024 * 1024);
        DM_TOOLS_USART.FIFO calibrationFIFO = new DM_TOOLS_USART.FIFO(16 * 1024 * 1024);

        //CAN数据
        private float _pos = 0.0f;
        private float _vel = 0.0f;
        private float _tor = 0.0f;

        string stopDisplay;

        public List<float> _canx1 = new List<float>();
        public List<float> _cany1 = new List<float>();
        public List<float> _cany2 = new List<float>();
        public List<float> _cany3 = new List<float>();

        DM_TOOLS_USART.CRC32 crc = new DM_TOOLS_USART.CRC32();

        /// <summary>
        /// Length of the lut array allocated further down.
        /// </summary>
        private const int CompensationPoints = 256;
        private float eoffset;

        /// <summary>
        /// Regular expression that matches any run of characters that are not hex digits, so for
        /// "12 ,23" the span " ," is one match.
        /// </summary>
        public const string PATTERN = "([^A-Fa-f0-9]|\\s+?)+";

        private bool PressBarUpdateFlag;
        private bool _canwaveclear;
        private int _canwavepointcount;

        public byte _canCtrlFlag;
        public ushort _canSendInterval;

        private ushort pos_tmp;
        private ushort vel_tmp;
        private ushort kp_tmp;
        private ushort kd_tmp;
        private ushort tor_tmp;

        public bool _readcanidflag;
        public bool _setcanidflag;

        public string last_TX_box_text = "";
        /// <summary>
        /// Eight-byte MIT command frame; the constructor packs it from the MIT_* text boxes.
        /// </summary>
        private byte[] _cansendata = new byte[8];

        /// <summary>
        /// Help text placed in the receive box at startup and cleared by the first press of the
        /// open-port button.
        /// </summary>
        string defaultText = @"

*******************************提示*******************************

1、对应驱动器请访问淘宝店：https://shop.example/item

2、请使用配套keil版本程序以及bootloader。

3、程序更新地址：http://forum.example/update

4、QQ交流群：100000001，作者QQ：100000002

5、欢迎提交软件bug，我们将及时修改您提交的软件bug。

6、点击打开串口即可清空提示内容。

7、显示窗口默认以字符串显示。

8、HEX码选中时，请补全两位，并在每个HEX码之间插入空格eg：12 23 34

9、串口波特率：921600，数据位：8，校验位：None，停止位：One

10、MIT Mini Cheetah ESC Commands:

        m - Motor Mode
        c - Calibrate Encoder
        s - Setup
        e - Display Encoder
        z - Set Zero Position
        r - Exit to Menu";


        dmactool.CanProcess tocan = new dmactool.CanProcess();

        /// <summary>
        /// Fixed 51200-row by 5-column string table.
        /// </summary>
        string[,] array = new string[1024 * 50, 5];

        /// <summary>
        /// Buffer of CompensationPoints floats.
        /// </summary>
        float[] lut = new float[CompensationPoints];

        //界面控件
        private System.ComponentModel.IContainer components;
        private ComboBox comboBoxPort;
        private Label label1;
        private Label label2;
        private ComboBox comboBoxBaudrate;
        private GroupBox groupBox1;
        private ProgressBar progressBar1;
        private Button buttonOpenFile;
        private Button buttonDownload;
        private SerialPort serialPort;
        private Button buttonOpenPort;
        private Button buttonFresh;
        private Label label3;
        private Label labelProcess;
        private LinkLabel linkLabel1;
        private LinkLabel linkLabel2;
        private GroupBox groupBox3;
        private Label label4;
        private Label label_RX;
        private Label label6;
        private Label label_TX;
        private LinkLabel linkLabel3;
        private GroupBox groupBox4;
        private Button button1;
        private RichTextBox TX_box;
        private RadioButton radioButtonHEX;
        private RadioButton radioButtonASCII;
        private Label Version;
        private GroupBox groupBox5;
        private RadioButton RXDisplayHEX;
        private RadioButton RXDisplayASCII;
        private Button buttonRX;
        private GroupBox groupBox6;
        private Button calibration_button;
        private ComboBox StopBit;
        private ComboBox CheckBit;
        private ComboBox DataBit;
        private Label label8;
        private Label label7;
        private Label label5;
        private PictureBox pictureBox3;
        private PictureBox pictureBox2;
        private PictureBox pictureBox1;
        private Label upload;
        private Label download;
        private ProgressBar TxProgressBar;
        private ProgressBar RxProgressBar;
        private Label busTxSpeed;
        private Label busRxSpeed;
        private PictureBox pictureBox4;
        private Label label9;
        private TextBox polepairs;
        private Button buttonOpenData;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private RichTextBox textBox_receive;
        private TabPage tabPage2;
        private TabPage tabPage3;
        private TabPage tabPage4;
        private Button readMPButton;
        private ZGraph PositionWave;
        private GroupBox groupBox2;
        private TextBox MPFluxLinkage;
        private TextBox MPPhaseInductance;
        private TextBox MPPhaseResistance;
        private Label label12;
        private Label label11;
        private Label label10;
        private ZGraph zGraph1;
        private GroupBox groupBox7;
        private Button button3;
        private TextBox GearRatio;
        private TextBox POLE;
        private Label label14;
        private Label label15;
        private Button button4;
        private TextBox MPBackEMF;
        private Label label13;
        private TextBox CANTIMEOUT;
        private TextBox MST_ID;
        private TextBox ESC_ID;
        private Label label16;
        private Label label17;
        private GroupBox groupBox9;
        private ComboBox CtrMode;
        private TextBox ACC_SPEED;
        private Button button8;
        private TextBox I_BW;
        private Label label19;
        private Label label22;
        private Label label21;
        private Label label18;
        private TextBox DEC_SPEED;
        private Label label23;
        private PictureBox pictureBox5;
        private Button button11;
        private GroupBox groupBox10;
        private Button MPreCalculateButton;
        private Button ReadVesion;
        private Label BootloaderVersion;
        private Label APPVersion;
        private TextBox MAX_SPD;
        private TextBox OV_Value;
        private TextBox UV_Value;
        private TextBox OC_Value;
        private Label label31;
        private TextBox OT_Value;
        private Label label30;
        private Label label29;
        private Label label28;
        private Label label25;
        private TextBox KI_APR;
        private TextBox KP_APR;
        private TextBox KP_ASR;
        private Label label33;
        private TextBox KI_ASR;
        private Label label32;
        private Label label20;
        private Label label24;
        private Button ReadAllParam;
        public PictureBox ctrlmode1;
        public PictureBox ctrlmode3;
        public PictureBox ctrlmode2;
        private PictureBox ctrlmode4;
        private Button WriteAllParam;
        private ImageList LedList;
        public PictureBox LED;
        private Button button6;
        private Button button5;
        private Button button2;
        private Label Position;
        private Label Torque;
        private Label Velocity;
        private Label label27;
        private Label label26;
        private GroupBox groupBox12;
        private TextBox MIT_tor;
        private TextBox MIT_KD;
        private TextBox MIT_KP;
        private TextBox MIT_vel;
        private TextBox MIT_pos;
        private Label label38;
        private Label label37;
        private Label label36;
        private Label label35;
        private Label label43;
        private Label label42;
        private Label label41;
        private Label label40;
        private Label label39;
        private Label label34;
        private GroupBox groupBox11;
        private Button saveZeroPos;
        private Button exitMotorMode;
        private Button enterMotorMode;
        private GroupBox groupBox8;
        private CheckBox CANSend;
        private Label label45;
        private Button button13;
        private Button button12;
        private TextBox MasterID;
        private TextBox SlaveID;
        private ZGraph TorqueWave;
        private ZGraph VelocityWave;
        private Button SendCAN;
        private Label label44;
        private ComboBox SendInterval;
        private Button UpdateData;
        private TextBox VMAX_Value;
        private TextBox PMAX_Value;
        private Label label46;
        private TextBox TMAX_Value;
        private Label label47;
        private Label label48;
        private TextBox KT_OUT_Value;
        private Label label49;


        /// <summary>
        /// The constructor must run InitializeComponent first, because every later line reads or
        /// writes designer controls such as SlaveID and the MIT_* boxes.
        /// </summary>
        public Form1()
        {
            InitializeComponent();

            labelProcess.Text = "";

            textBox_receive.ScrollToCaret();
            // The help text is shown until defaultTextFlag is first cleared in
            // buttonOpenPort_Click.
            textBox_receive.Text = defaultText;

            radioButtonASCII.Checked = true;
            radioButtonHEX.Checked = false;
            radioButtonHEX.Enabled = true;
            radioButtonASCII.Enabled = true;
            RXDisplayASCII.Checked = true;
            RXDisplayASCII.Enabled = true;
            RXDisplayHEX.Checked = false;
            RXDisplayHEX.Enabled = true;
            canWave_X = 0;

            //初始化波形界面
            x1.Clear();
            y1.Clear();
            y2.Clear();
            y3.Clear();
            PositionWave.f_ClearAllPix();                 //不管点是谁，先全部清零
            PositionWave.f_LoadOnePix(ref x1, ref y1, System.Drawing.Color.Red, 2);  //直接读取两个列表，填图
            VelocityWave.f_ClearAllPix();                 //不管点是谁，先全部清零
            VelocityWave.f_LoadOnePix(ref x1, ref y2, System.Drawing.Color.Blue, 2);  //直接读取两个列表，填图
            TorqueWave.f_ClearAllPix();                 //不管点是谁，先全部清零
            TorqueWave.f_LoadOnePix(ref x1, ref y3, System.Drawing.Color.Green, 2);  //直接读取两个列表，填图

            // uint.Parse throws FormatException or OverflowException if the designer text of
            // SlaveID is not a non-negative whole number, and the form then fails to construct.
            _canslaveid = uint.Parse(SlaveID.Text);

            // Double buffering and all-in-WM_PAINT drawing cut flicker when the graphs and labels
            // redraw often.
            this.DoubleBuffered = true;
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);

            // All worker threads are background threads, so they do not keep the process alive
            // after the form closes. The data analysis thread runs at AboveNormal priority so it
            // is scheduled ahead of the other workers.
            Thread cdt = new Thread(new ThreadStart(DataAnalysis));
            cdt.IsBackground = true;
            cdt.Priority = ThreadPriority.AboveNormal;
            cdt.Start();

            Thread sdt = new Thread(new ThreadStart(scomReceiveData));
            sdt.IsBackground = true;
            sdt.Start();

            //CAN数据分析线程
            Thread ctdt = new Thread(new ThreadStart(CanDataAnalysis));
            ctdt.IsBackground = true;
            ctdt.Start();

            Thread RUdt = new Thread(new ThreadStart(RegularUpdate));
            RUdt.IsBackground = true;
            RUdt.Start();

            Thread FSdt = new Thread(new ThreadStart(FreamStatistics)); //计算CAN帧率
            FSdt.IsBackground = true;
            FSdt.Start();

            Thread DCWdt = new Thread(new ThreadStart(DisplayCalibrationWave));
            DCWdt.IsBackground = true;
            DCWdt.Start();

            //界面初始化
            SendInterval.SelectedIndex = 1;
            // The index was just set to 0, so the switch below always shows ctrlmode1 and hides
            // the other three pictures.
            CtrMode.SelectedIndex = 0;

            // Exactly one of the four mode pictures is made visible. Indexes 0 to 2 map to
            // ctrlmode1 to ctrlmode3, and any other index shows ctrlmode4.
            lock (CtrMode)
            {
                switch (CtrMode.SelectedIndex)
                {
                    case 0:
                        ctrlmode1.Visible = true;
                        ctrlmode2.Visible = false;
                        ctrlmode3.Visible = false;
                        ctrlmode4.Visible = false;
                        break;
                    case 1:
                        ctrlmode1.Visible = false;
                        ctrlmode2.Visible = true;
                        ctrlmode3.Visible = false;
                        ctrlmode4.Visible = false;
                        break;
                    case 2:
                        ctrlmode1.Visible = false;
                        ctrlmode2.Visible = false;
                        ctrlmode3.Visible = true;
                        ctrlmode4.Visible = false;
                        break;
                    default:
                        ctrlmode1.Visible = false;
                        ctrlmode2.Visible = false;
                        ctrlmode3.Visible = false;
                        ctrlmode4.Visible = true;
                        break;
                }
            }

            // Position gets 16 bits and the other four values get 12 bits each. The widths must
            // match the bit slots packed below, or neighbouring fields overlap. float.Parse throws
            // if any MIT_* box holds text that is not a number.
            pos_tmp = float_to_uint(float.Parse(MIT_pos.Text), P_MIN, P_MAX, 16);
            vel_tmp = float_to_uint(float.Parse(MIT_vel.Text), V_MIN, V_MAX, 12);
            kp_tmp = float_to_uint(float.Parse(MIT_KP.Text), KP_MIN, KP_MAX, 12);
            kd_tmp = float_to_uint(float.Parse(MIT_KD.Text), KD_MIN, KD_MAX, 12);
            tor_tmp = float_to_uint(float.Parse(MIT_tor.Text), T_MIN, T_MAX, 12);

            // The 8-byte layout is: bytes 0-1 hold position, high byte first. Byte 2 and the top
            // nibble of byte 3 hold velocity. The low nibble of byte 3 and byte 4 hold KP. Byte 5
            // and the top nibble of byte 6 hold KD. The low nibble of byte 6 and byte 7 hold
            // torque. For example, vel_tmp 0xABC and kp_tmp 0x123 give byte 2 = 0xAB, byte 3 =
            // 0xC1 and byte 4 = 0x23.
            _cansendata[0] = (byte)(pos_tmp >> 8);
            _cansendata[1] = (byte)(pos_tmp);
            _cansendata[2] = (byte)((vel_tmp >> 4) & 0xff);
            _cansendata[3] = (byte)(((vel_tmp & 0xf) << 4 & 0xff) | ((kp_tmp >> 8) & 0xff));
            _cansendata[4] = (byte)(kp_tmp);
            _cansendata[5] = (byte)((kd_tmp >> 4) & 0xff);
            _cansendata[6] = (byte)(((kd_tmp & 0xf) << 4) & 0xff | ((tor_tmp >> 8) & 0xff));
            _cansendata[7] = (byte)(tor_tmp);

        }

        //从资源中加载内嵌的程序集
        private Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            string dllName = args.Name.Contains(",") ? args.Name.Substring(0, args.Name.IndexOf(',')) : args.Name.Replace(".dll", "");
            dllName = dllName.Replace(".", "_");
            // Lookups for names ending in _resources are declined with null, so the runtime falls
            // back to its normal search.
            if (dllName.EndsWith("_resources"))
            {
                return null;
            }

            // Searches the project's Properties.Resources for a byte array under that key and
            // loads the assembly directly from those bytes. It returns null when no such resource
            // exists, leaving the resolve to other handlers or to failure.
            System.Resources.ResourceManager rm = new System.Resources.ResourceManager(this.GetType().Namespace + ".Properties.Resources", Assembly.GetExecutingAssembly());
            byte[] bytes = (byte[])rm.GetObject(dllName);
            if (bytes == null)
            {
                return null;
            }
            return Assembly.Load(bytes);
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // Fills the port list and selects the first entry. With no ports it shows a message,
            // and comboBoxPort then has no selection, so a later open attempt fails inside
            // OpenSelectedPort's catch.
            string[] ArrayPortName = SerialPort.GetPortNames();      //获取串口名字

            if (ArrayPortName.Length != 0)
            {
                comboBoxPort.Items.AddRange(ArrayPortName);          //添加串口名
                comboBoxPort.SelectedIndex = 0;
            }
            else
            {
                MessageBox.Show("无可用串口");
            }

            //波特率
            comboBoxBaudrate.SelectedIndex = 9;
            //数据位
            DataBit.SelectedIndex = 3;
            //停止位
            StopBit.SelectedIndex = 0;
            //校验位
            CheckBit.SelectedIndex = 2;

            //文本框默认值
            polepairs.Text = "10";

        }

        //串口数据接收处理
        void UpdateText(Byte[] text , int length)
        {
            // Handles one received block of bytes. It counts the bytes, converts them to display
            // text and hands the text to the UI through helper threads, because this method does
            // not run on the UI thread.
            try
            {
                //Bus的速度统计
                nCount_Rx = nCount_Rx + length;    //注意，这里就是字节（byte）
                // A new thread is started for each block to refresh the RX counter label, so a
                // rapid stream of blocks creates many short-lived threads.
                Setlabel_RXThread = new Thread(new ThreadStart(Setlabel_RXThreadProcSafe));
                Setlabel_RXThread.Start();         //更新接收窗口数据

                //得到数据字符
                string str = Encoding.Default.GetString(text);
                str = str.Replace("\0", string.Empty);

                if (RXDisplayASCII.Checked)
                {
                    //把转义符换成指令
                    str = str.Replace("\r", "");
                    str = str.Replace("\n", System.Environment.NewLine);
                    if (!str.Contains("\n"))
                    {
                        str += System.Environment.NewLine;
                    }
                }
                else
                {
                    // In hex mode, BitConverter gives "01-A2-FF" for three bytes. The replace
                    // turns this into "01 0xA2 0xFF", and the prefix makes it "0x01 0xA2 0xFF "
                    // with a trailing space before the next block.
                    str = BitConverter.ToString(text, 0, length).Replace("-", " 0x");
                    str = "0x" + str + " ";
                }

                //给显示窗口赋值
                if (buttonRX.Text == "显示接收")
                {
                    // Only when buttonRX's caption equals the receive-display string is the text
                    // passed to the box. Otherwise it is buffered in stopDisplay, which is emptied
                    // whenever it grows past 10000 characters so paused output cannot grow without
                    // limit.
                    _textBox_receive = str;
                    SettextBox_receiveThread = new Thread(new ThreadStart(SettextBox_receiveThreadProcSafe));
                    SettextBox_receiveThread.Start();
                }
                else          //关闭显示
                {
                    stopDisplay += str;
                    if (stopDisplay.Length > 10000)
                    {
                        stopDisplay = "";
                    }
                }

                //开辟显示窗口线程
                CleartextBox_receiveThread = new Thread(new ThreadStart(CleartextBox_receiveThreadProcSafe));
                CleartextBox_receiveThread.Start();


            }
            catch (Exception ex)
            {
                //这里的异常是用户对串口的意外关闭所引起的，本系统不作处理
                if (_debug)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        private void buttonOpenFile_Click(object sender, EventArgs e)
        {
            // Reads the chosen file fully into readFileStream and records its length. It splits
            // the length into 8192-byte chunks rounded up, so a 20000-byte file gives 3 chunks.
            OpenFileDialog file = new OpenFileDialog();
            file.Filter = "bin文件|*.bin|所有文件|*.*";

            //当选中文件时
            if (file.ShowDialog() == DialogResult.OK)
            {
                FileStream fileStream = new FileStream(file.FileName, FileMode.Open, FileAccess.Read);
                long total_file = fileStream.Length;
                totalFileLength = total_file;

                byte[] stream = new byte[total_file];
                // Stream.Read is called once with the full length and its return value is not
                // checked.
                fileStream.Read(stream, 0, (int)total_file);
                fileStream.Close();
                readFileStream = stream;

                long spliteLength = 1024 * 8;
                int file_number = (int)Math.Ceiling(total_file / 1.0 / spliteLength);
                nCount_FileNumber = file_number;
            }
        }


        //程序升级
        private void buttonDownload_Click(object sender, EventArgs e)
        {
            // Starts a firmware download. It sends one byte, waits for the device's reply, and if
            // the reply contains the bootloader banner fragment it enters download mode and sends
            // the first frame through sendNextFrame.
            if (_downloadmode)
            {
                // Message boxes here are shown on their own threads, so the click handler returns
                // at once instead of blocking on the dialog.
                Thread dt = new Thread(delegate () { MessageBox.Show("升级中......！", "提示"); });
                dt.Start();
                return;
            }

            try
            {
                _download = true;

                // Busy-waits on the UI thread with no sleep until another thread clears
                // _listening.
                while (_listening)
                    ;                                                                           //等待监听处理结束

                if (!serialPort.IsOpen)                                                         //下载前先验证串口是否打开
                {
                    Thread dt = new Thread(delegate () { MessageBox.Show("请先打开串口！", "提示"); });
                    dt.Start();
                    _download = false;
                    return;
                }

                if (totalFileLength != 0)
                {
                    int headlength = 19;
                    int timeout = 0;
                    byte[] start_box = new byte[headlength + 1024 * 20];
                    byte[] send_data = new byte[1];
                    send_data[0] = 88;

                    // The single handshake byte is counted in nCount_Tx, and the TX label is
                    // refreshed before the write.
                    nCount_Tx = nCount_Tx + 1;
                    Setlabel_TXThread = new Thread(new ThreadStart(Setlabel_TXThreadProcSafe));
                    Setlabel_TXThread.Start();
                    serialPort.Write(send_data, 0, 1);

                    // After a 100 ms pause it polls every 10 ms for at least 17 bytes (headlength
                    // - 2). The inner check gives up once timeout reaches 0xff, about 2.55 s, so
                    // the 0x1FFFF bound in the loop condition is never reached first.
                    System.Threading.Thread.Sleep(100);
                    while ((serialPort.BytesToRead < headlength - 2) && (timeout < 0x1FFFF))
                    {
                        timeout++;
                        System.Threading.Thread.Sleep(10);
                        if (timeout >= 0xff)
                        {
                            _download = false;

                            Thread dt = new Thread(delegate () { MessageBox.Show("设备无应答，请重新升级！！", "提示"); });
                            dt.Start();

                            return;
                        }
                    }

                    // A further 100 ms lets the rest of the banner arrive. Every byte then waiting
                    // is read, and the reply is matched as ASCII text.
                    System.Threading.Thread.Sleep(100);
                    headlength = serialPort.BytesToRead;
                    serialPort.Read(start_box, 0, headlength);
                    string banner = Encoding.ASCII.GetString(start_box);

                    // The reply is accepted when it contains the fixed fragment "er Bootloa"
                    // anywhere. Chunk numbering restarts at 1, and the send flags are set before
                    // sendNextFrame sends the first frame.
                    if (banner.Contains("er Bootloa"))
                    {
                        _downloadmode = true;
                        current_FileNumber = 1;

                        send_pressed = true;
                        finishJob = false;
                        sendNextFrame();

                    }
                    else
                    {
                        Thread dt = new Thread(delegate () { MessageBox.Show("设备应答错误，请重新升级！！", "提示"); });
                        dt.Start();
                    }

                }
                else
                {
                    MessageBox.Show("请先选择文件！");
                }

                // _download is lowered whether the banner matched or not, including when no file
                // was loaded.
                _download = false;

            }
            catch (System.Exception ex)
            {
                _download = false;
                if (_debug)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        //重新获取端口号
        private void buttonFresh_Click(object sender, EventArgs e)
        {
            // Rebuilds the port list from scratch, selecting the first port or reporting that none
            // exist.
            comboBoxPort.Items.Clear();
            String[] ArrayPortName = SerialPort.GetPortNames();      //获取串口名字

            if (ArrayPortName.Length != 0)
            {
                comboBoxPort.Items.AddRange(ArrayPortName);          //添加串口名
                comboBoxPort.SelectedIndex = 0;
            }
            else
            {
                MessageBox.Show("无可用串口");
            }
        }

        //打开串口
        private void buttonOpenPort_Click(object sender, EventArgs e)
        {
            //清空提示内容
            if (defaultTextFlag)
            {
                defaultTextFlag = false;
                textBox_receive.Text = "";
            }

            // The button caption holds the port state. OpenSelectedPort changes it to the close
            // caption only after a successful open, so a failed open leaves the next click trying
            // to open again.
            if (buttonOpenPort.Text == "打开串口")
            {
                serialPort.Encoding = Encoding.Default;

                OpenSelectedPort();

                //获取波特率
                com_bps = serialPort.BaudRate;

                //获取每byte字节需要的位数量
                double stopBit = 0;
                int checkBit = 0;

                // The stop-bit enum is matched by its name. StopBits.None falls to the default
                // case and adds no bits.
                switch (serialPort.StopBits.ToString())
                {
                    case "One":
                        stopBit = 1;
                        break;
                    case "OnePointFive":
                        stopBit = 1.5;
                        break;
                    case "Two":
                        stopBit = 2;
                        break;
                    default:
                        break;
                }
                // Any parity other than None adds one bit per character.
                if (serialPort.Parity.ToString() == "None") { checkBit = 0; }
                else { checkBit = 1; }
                // With the start bit, 8 data bits, stop bits One and no parity give 10. At 921600
                // baud the speed figures then assume 92160 bytes/s.
                com_bit = 1 + serialPort.DataBits + stopBit + checkBit;

                //按键变化
                if (serialPort.IsOpen)
                {
                    buttonFresh.Enabled = false;
                    comOpenFlag = true;
                }
            }
            else
            {
                // Closing goes through CloseCurrentPort and re-enables the refresh button.
                CloseCurrentPort();
                buttonFresh.Enabled = true;
            }
        }

        /// <summary>
        /// A new SerialPort is built on every open, taking its name, baud rate, data bits, stop
        /// bits and parity from the combo boxes. It is then opened and the open button is switched
        /// to its close caption.
        /// </summary>
        private void OpenSelectedPort()
        {
            // _closing is cleared before the open attempt begins.
            _closing = false;
            try
            {
                // SelectedItem is null if a combo box has no selection. The resulting
                // NullReferenceException is caught below.
                string strDataBit = DataBit.SelectedItem.ToString();
                string strCheckBit = CheckBit.SelectedItem.ToString();
                string strStopBit = StopBit.SelectedItem.ToString();
                int iDataBit = Convert.ToInt32(strDataBit);

                serialPort = new System.IO.Ports.SerialPort();
                serialPort.PortName = comboBoxPort.SelectedItem.ToString();
                serialPort.BaudRate = System.Convert.ToInt32(comboBoxBaudrate.SelectedItem.ToString());

                serialPort.DataBits = iDataBit;

                // Short trace strings are appended to the receive box at each stage, so the box
                // shows how far the open got before any failure.
                textBox_receive.Text += " switch (strStopBit)";

                switch (strStopBit)
                {
                    case "One":
                        serialPort.StopBits = System.IO.Ports.StopBits.One;
                        break;
                    case "OnePointFive":
                        serialPort.StopBits = System.IO.Ports.StopBits.OnePointFive;
                        break;
                    case "Two":
                        serialPort.StopBits = System.IO.Ports.StopBits.Two;
                        break;
                    // An unrecognised stop-bit name only shows an error, and the port keeps the
                    // SerialPort default for this setting.
                    default:
                        MessageBox.Show("Error：停止位参数不正确!", "Error");
                        break;
                }
                textBox_receive.Text += " switch (strCheckBit) ";
                switch (strCheckBit)
                {
                    case "None":
                        serialPort.Parity = System.IO.Ports.Parity.None;
                        break;
                    case "Odd":
                        serialPort.Parity = System.IO.Ports.Parity.Odd;
                        break;
                    case "Even":
                        serialPort.Parity = System.IO.Ports.Parity.Even;
                        break;

                    // An unrecognised parity name only shows an error, and the port keeps the
                    // SerialPort default for this setting.
                    default:
                        MessageBox.Show("Error：校验位参数不正确!", "Error");
                        break;
                }

                //设置串口读取超时，如果超时则引发超时异常
                serialPort.ReadTimeout = 500;

                //设置串口写入超时
                serialPort.WriteTimeout = 500;

                if (!serialPort.IsOpen)
                {
                    textBox_receive.Text += " serialPort.Open(); ";
                    serialPort.Open();
                    textBox_receive.Text += " 打开成功 ";
                    if (serialPort.IsOpen)
                    {
                        serialPort.NewLine = "/r/n";

                        // RTS is raised only after the port has opened.
                        serialPort.RtsEnable = true;

                        // This caption change is what makes the next click of buttonOpenPort close
                        // the port.
                        buttonOpenPort.Text = "关闭串口";
                        buttonOpenPort.BackColor = Color.LightGreen;
                    }
                }

            }
            catch (Exception ex)
            {
                // On any failure the field is replaced with a fresh, unopened SerialPort, so later
                // IsOpen checks read false.
                serialPort = new System.IO.Ports.SerialPort();
                if (_debug)
                {
                    MessageBox.Show(ex.Message, "OpenSelectedPort");
                }
            }
        }
    }

}
