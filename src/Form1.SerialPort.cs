/*
 * Drives the form's serial link: closing the port, sending typed text or hex, the calibration
 * handshake, sending a firmware image in CRC-8 framed packets, and the background receive loop
 * scomReceiveData. The loop and the other methods coordinate through shared fields.
 * CloseCurrentPort sets _closing and then waits for the loop to clear _listening. Flags such as
 * _waitCalNppFlag, _download or _ReadAllMPFlag keep the loop away from the port while another
 * method uses it. Incoming bytes are routed three ways: calibration frames to calibrationFIFO,
 * 16-byte chunks framed by 0xAA and 0x55 to canRxFIFO, and everything else to serialPortRxFIFO.
 * While _downloadmode is set, OK and ERROR replies in the serial text call sendNextFrame or
 * resendFrame.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using Microsoft.VisualBasic;
using DM_TOOLS_USART;
using System.IO.Ports;
using System.Diagnostics;

namespace IAP_Download_USART
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Stops the receive loop from reading before the port is closed, so the port is not closed
        /// in the middle of a Read. It then shuts the port and puts the open button and comOpenFlag
        /// back to the closed state.
        /// </summary>
        private void CloseCurrentPort()//关闭串口
        {
            // Raised first: on its next pass scomReceiveData sees _closing and skips the whole
            // reading section, so _listening stays false once the current pass ends.
            _closing = true;
            // The method only returns once the receive loop has left its reading section and
            // cleared _listening.
            while (_listening)
            {
                // The wait runs on the calling thread, here the form's thread, so DoEvents keeps
                // the window's message queue moving while the loop finishes its pass.
                Application.DoEvents();
            }
            try // to close for terminal port
            {
                // Close is called only on an open port, so a second call on an already closed port
                // goes straight to the label and flag reset below.
                if (serialPort.IsOpen)
                {
                    serialPort.Close();
                }
            }
            catch(Exception e)
            {
                // Exceptions from Close are shown only when _debug is set; otherwise they are
                // swallowed and the reset below still runs.
                if (_debug == true)
                {
                    MessageBox.Show(e.Message);
                }
            }
            finally
            {

            }
            buttonOpenPort.Text = "打开串口";
            // comOpenFlag is the outermost test in scomReceiveData, so with it false the loop
            // idles without touching the port until it is set again.
            comOpenFlag = false;
        }
        /// <summary>
        /// 校验码生成函数
        /// </summary>
        /// <param name="source"></param>
        /// <param name="len"></param>
        /// <returns></returns>
        private byte CRC_8(byte[] source, int len)            //CRC_8校验码
        {
            // A reflected CRC-8 with polynomial 0x8C (the bit-reversed form of 0x31), starting
            // from 0 with no final XOR. Only the first len bytes are covered. A len of 0 returns
            // 0, and a len larger than the array throws when indexing runs past the end. For a
            // single byte 0x01 the eight shifts give 0x5E.
            byte CRC_8 = 0;
            int k;
            int i = 0;
            // len is the count of bytes left and i the read position; the post-decrement lets the
            // loop run exactly len times.
            while (len-- > 0)
            {
                CRC_8 ^= source[i++];
                // Each byte is XORed into the register, then shifted out one bit at a time, least
                // significant bit first; a 1 falling out brings in the polynomial.
                for (k = 0; k < 8; k++)
                {
                    if ((CRC_8 & 0x01) == 0x01)
                        CRC_8 = (byte)((CRC_8 >> 1) ^ 0x8C);
                    else
                        CRC_8 = (byte)(CRC_8 >> 1);
                }
            }
            return CRC_8;
        }

        /// <summary>
        /// 发送下一帧
        /// </summary>
        private void sendNextFrame()
        {
            /* 包尺寸 */
            int packsize = 8192;

            // Sends one packet of the image in readFileStream, numbered by the 1-based
            // current_FileNumber, each up to 8192 bytes. When finishJob is set or send_pressed is
            // cleared, nothing is sent. The receive loop calls this each time the device answers
            // OK.
            if (!finishJob && send_pressed)
            {
                /* 包在文件中的起始位置 */
                long frameIndex = 0;
                /* 包中的字节总数 */
                long frameLen = 0;
                /* 尚未到文件尾，发送整包 */
                if (current_FileNumber * packsize < totalFileLength)
                {
                    // For a 20000-byte file: packets 1 and 2 are full (8192 and 16384 are below
                    // 20000). Packet 3 fails the test (24576), so it starts at 16384 and carries
                    // 3616 bytes. A file of exactly 16384 bytes takes this else branch on packet 2
                    // and still gets a full 8192 bytes.
                    frameIndex = (current_FileNumber - 1) * packsize;
                    frameLen = packsize;
                }
                /* 到文件尾，发送剩余部分 */
                else
                {
                    frameIndex = (current_FileNumber - 1) * packsize;
                    // frameLen is the tail left after the packet's start offset, so the copy below
                    // never reads past totalFileLength.
                    frameLen = totalFileLength - frameIndex;
                }

                /* 数据包字节 */
                byte[] sendBytes = new byte[frameLen];

                /* 拷贝来自文件的数据 */
                Buffer.BlockCopy(readFileStream, (int)((current_FileNumber - 1) * packsize), sendBytes, 0, (int)frameLen);

                /* 校验、打包 */
                byte[] framedata = package(sendBytes, (byte)(nCount_FileNumber - current_FileNumber));

                // Kept so that resendFrame can write the identical bytes again if the device
                // answers ERROR. In the header, the remaining-count byte is nCount_FileNumber
                // minus current_FileNumber, so the final packet carries 0.
                currentSendFrame = framedata;
                /* 记录已发送字节数 */
                nCount_Tx += framedata.Length;
                // The TX counter label is refreshed by Setlabel_TXThreadProcSafe on a new thread
                // after each change to nCount_Tx; resendFrame and button1_Click repeat the
                // pattern.
                Setlabel_TXThread = new Thread(new ThreadStart(Setlabel_TXThreadProcSafe));
                Setlabel_TXThread.Start();
                /* 串口发送数据 */
                serialPort.Write(framedata, 0, framedata.Length);

                /* 进度条更新 */
                _progressBar1 = (int)(current_FileNumber / 1d / nCount_FileNumber * 100d);
                // The percentage is truncated to an int before formatting, so the label always
                // ends in ".0". Packet 1 of 3 gives 33.33, then 33, then "33.0%".
                _labelProcess = ((int)(current_FileNumber / 1d / nCount_FileNumber * 100d)).ToString("0.0") + "%";
                // The bar and the label each get their own thread that reads the _progressBar1 and
                // _labelProcess fields set just above.
                SetprogressBar1Thread = new Thread(new ThreadStart(SetprogressBar1ThreadProcSafe));
                SetprogressBar1Thread.Start();
                SetlabelProcessThread = new Thread(new ThreadStart(SetlabelProcessThreadProcSafe));
                SetlabelProcessThread.Start();

                // Only the last packet reaches 100. The displays are then put back to 0 and "0.0%"
                // straight away, with the same pair of threads.
                if (_progressBar1 == 100)
                {
                    _progressBar1 = 0;
                    _labelProcess = "0.0%";
                    SetprogressBar1Thread = new Thread(new ThreadStart(SetprogressBar1ThreadProcSafe));
                    SetprogressBar1Thread.Start();
                    SetlabelProcessThread = new Thread(new ThreadStart(SetlabelProcessThreadProcSafe));
                    SetlabelProcessThread.Start();
                }

                /* 文件尚未到末尾 */
                if (current_FileNumber < nCount_FileNumber)
                {
                    // The next packet is not sent here; it goes out when the device's next OK
                    // reaches the receive loop.
                    current_FileNumber++;
                }
                /* 已到结尾，收操作放在这里 */
                else
                {
                    // After the last packet, the counter returns to 1 and both guards change, so
                    // further OK or ERROR replies send nothing until a new job sets send_pressed
                    // and clears finishJob.
                    current_FileNumber = 1;
                    send_pressed = false;
                    finishJob = true;
                }
            }
        }

        /// <summary>
        /// Writes currentSendFrame again, unchanged. It is called when the device answers ERROR and
        /// uses the same guard as sendNextFrame, so it depends on sendNextFrame having stored a
        /// frame first. The byte counter grows by the full frame length on each resend.
        /// </summary>
        private void resendFrame()
        {
            if (!finishJob && send_pressed)
            {
                /* 记录已发送字节数 */
                nCount_Tx += currentSendFrame.Length;
                Setlabel_TXThread = new Thread(new ThreadStart(Setlabel_TXThreadProcSafe));
                Setlabel_TXThread.Start();
                /* 串口发送数据 */
                serialPort.Write(currentSendFrame, 0, currentSendFrame.Length);
            }
        }
        /// <summary>
        /// 打包
        /// </summary>
        /// <param name="sendBytes"></param>
        /// <param name="remainSend"></param>
        /// <returns></returns>
        private byte[] package(byte[] sendBytes, byte remainSend)
        {
            // command holds the payload length. It fits the two header bytes because sendNextFrame
            // never passes more than 8192 bytes.
            ushort command = (ushort)sendBytes.Length;
            byte pack_len = 5;
            // Frame layout: 0x23, remaining-count byte, 0x23, length low, length high, payload,
            // then one CRC byte. A 3616-byte payload (0x0E20) gives a 3622-byte frame with bytes 3
            // and 4 equal to 0x20 and 0x0E.
            int frame_len = pack_len + command + 1;
            byte[] databuf = new byte[frame_len];
            /* 打头标志 */
            databuf[0] = 0x23;
            /* ！！余量指标！！ */
            databuf[1] = remainSend;
            /* 定义符用 */
            databuf[2] = 0x23;
            /* 数据长度低字节 */
            databuf[3] = (byte)(command % 256);
            /* 数据长度高字节 */
            databuf[4] = (byte)(command / 256);
            // The payload starts right after the five header bytes. The CRC written to the last
            // byte covers only the payload, not the header.
            Buffer.BlockCopy(sendBytes, 0, databuf, pack_len, command);
            //校验CRC处理
            databuf[frame_len - 1] = CRC_8(sendBytes, command);
            return databuf;
        }

        /// <summary>
        /// Shuts down in order. It signals the receive loop, stops the port reading, then ends the
        /// process with Environment.Exit. That also ends the endless loop in scomReceiveData.
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)//关闭事件加入端口关闭
        {
            // _formclosing is one of the guards in scomReceiveData, so the loop stops entering its
            // reading section even before CloseCurrentPort sets _closing.
            _formclosing = true;
            // This gives the receive loop, which sleeps about 1 ms per pass, time to see
            // _formclosing before CloseCurrentPort starts its wait.
            Thread.Sleep(100);
            // This returns only after the loop has cleared _listening.
            CloseCurrentPort();
            try
            {
                Application.ExitThread();
                // Environment.Exit(0) ends the whole process with exit code 0, including threads
                // that are still running.
                Environment.Exit(0);
            }
            catch(Exception ex)
            { 
                if(_debug==true)
                    MessageBox.Show(ex.Message, "Form1_FormClosing");
            }
            finally
            {
            }
        }

        private void textBox_receive_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Runs when a baud rate entry is picked. Only the "自定义输入" entry does anything: it asks for
        /// a number and adds it to the list.
        /// </summary>
        private void comboBoxBaudrate_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBoxBaudrate.Text == "自定义输入")
            {
                // InputBox returns an empty string when cancelled, and the regex below rejects
                // that the same way as non-digits.
                string baud = Microsoft.VisualBasic.Interaction.InputBox("请自定义波特率", "波特率", "", -1, -1);
                Regex rex = new Regex(@"^[0-9]+$");
                // The pattern requires one or more digits and nothing else, so "115200" passes but
                // "", "9600 " or "-1" are rejected.
                if (!rex.Match(baud).Success)
                {
                    MessageBox.Show("输入自定义波特率，含有非数字的非法字符", "警告");
                    // On bad input the selection falls back to a fixed entry, index 9, which does
                    // not fire this branch again.
                    comboBoxBaudrate.SelectedIndex = 9;
                }
                else
                {
                    // The new rate goes just before the last item, where "自定义输入" stays. With n
                    // items, the insert is at n-1 and the count becomes n+1, so index n-1
                    // (Count-2) is the value just added.
                    comboBoxBaudrate.Items.Insert(comboBoxBaudrate.Items.Count - 1, baud);
                    comboBoxBaudrate.SelectedIndex = comboBoxBaudrate.Items.Count - 2;
                }
            }
        }

        /// <summary>
        /// Saves the current text of the receive box to a file picked in a save dialog. The default
        /// name carries the current time to the minute.
        /// </summary>
        private void linkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            /* 调试信息输出 文件对话框 */
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "(*.txt)|*.txt|(*.*)|*.*";
            saveFileDialog.FileName = "文件" + DateTime.Now.ToString("yyyyMMddHHmm") + ".txt";
            if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // The second argument true opens in append mode, so picking an existing file adds
                // to its end instead of replacing it.
                StreamWriter sw = new StreamWriter(saveFileDialog.FileName, true);//创建StreamWriter类实例
                sw.Write(textBox_receive.Text);
                // The writer is closed right after the single Write, which flushes the text to
                // disk.
                sw.Close();
            }
        }

        //清除按钮
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        { 
            // The receive box is cleared first; the parameter fields and the plots are reset
            // below.
            textBox_receive.Text = "";

            #region 清参数显示
            // Each parameter text field is emptied, so values read from a device earlier are not
            // left on screen after a clear.
            I_BW.Text = "";
            KP_ASR.Text = "";
            KP_APR.Text = "";
            KI_APR.Text = "";
            KI_ASR.Text = "";
            POLE.Text = "";
            GearRatio.Text = "";
            ESC_ID.Text = "";
            MST_ID.Text = "";
            CANTIMEOUT.Text = "";
            UV_Value.Text = "";
            OV_Value.Text = "";
            OT_Value.Text = "";
            OC_Value.Text = "";
            MAX_SPD.Text = "";
            ACC_SPEED.Text = "";
            DEC_SPEED.Text = "";
            MPPhaseResistance.Text = "";
            MPPhaseInductance.Text = "";
            MPFluxLinkage.Text = "";
            // The control mode box goes back to its first entry, and only the ctrlmode4 panel
            // stays visible.
            CtrMode.SelectedIndex = 0;
            ctrlmode1.Visible = false;
            ctrlmode2.Visible = false;
            ctrlmode3.Visible = false;
            ctrlmode4.Visible = true;
            APPVersion.Text = "";
            BootloaderVersion.Text = "";
            PMAX_Value.Text = "";
            VMAX_Value.Text = "";
            TMAX_Value.Text = "";
            KT_OUT_Value.Text = "";
            #endregion

            #region 清波形绘
            // All three plots share x1 as their x values. Clearing the lists and canWave_X
            // restarts drawing at the left edge.
            x1.Clear();
            y1.Clear();
            y2.Clear();
            y3.Clear();
            canWave_X = 0;//波形图横坐标清零

            /* 波形图上的数据清除 */
            PositionWave.f_reXY();
            // The axes of every graph are reset, not only the position plot's.
            VelocityWave.f_reXY();
            TorqueWave.f_reXY();
            // After its points are wiped, each graph is given the emptied series again: position
            // in red from y1, velocity in blue from y2, torque in green from y3, each with x1.
            PositionWave.f_ClearAllPix();
            PositionWave.f_LoadOnePix(ref x1, ref y1, Color.Red, 2);
            VelocityWave.f_ClearAllPix();
            VelocityWave.f_LoadOnePix(ref x1, ref y2, Color.Blue, 2);
            TorqueWave.f_ClearAllPix();
            TorqueWave.f_LoadOnePix(ref x1, ref y3, Color.Green, 2);

            // The value labels keep only their captions.
            Position.Text = "Position: ";
            Velocity.Text = "Velocity: ";
            Torque.Text = "Torque: ";

            #endregion
            //清波形
            _canwaveclear = false;
        }


        private void labelProcess_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Zeroes the RX and TX byte counters and their displays.
        /// </summary>
        private void linkLabel3_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            nCount_Tx = 0;
            nCount_Rx = 0;
            // lastCount_Rx and lastCount_Tx are zeroed together with the totals, so each pair
            // starts from the same base.
            lastCount_Rx = 0;
            lastCount_Tx = 0;
            busRxSpeed.Text = "0%";
            busTxSpeed.Text = "0%";
            // The bus load bars and rate labels are set straight from this handler, without the
            // helper threads used elsewhere.
            RxProgressBar.Value = 0;
            TxProgressBar.Value = 0;
            label_RX.Text = "0";
            label_TX.Text = "0";
        }

        private void label_TX_Click(object sender, EventArgs e)
        {

        }

        private void label6_Click(object sender, EventArgs e)
        {

        }

        //发送按钮窗口
        private void button1_Click(object sender, EventArgs e)
        {
            // Nothing is sent, and nothing is echoed, unless the port is open.
            if (!serialPort.IsOpen)
            {
                MessageBox.Show("请先打开设备！", "提示");
                return;
            }
            string data;

            // Sends the contents of TX_box. In hex mode the text is parsed into bytes first; in
            // ASCII mode it is written as a string. Either way it is then echoed into the receive
            // box.
            data = TX_box.Text;

            // "0x12 0xAB" becomes "12AB" after the replacements below, and then the bytes 0x12 and
            // 0xAB.
            if (radioButtonHEX.Checked == true)
            {
                string stringIO = data;
                stringIO = stringIO.Replace(" ", "");
                stringIO = stringIO.Replace("0x", "");
                stringIO = stringIO.Replace("0X", "");
                // Chinese characters are checked first, so they get their own message before the
                // general PATTERN check runs.
                if (IsIncludeChinese(stringIO) == true)
                {
                    MessageBox.Show("HEX输入不合法，包含中文，请更改！", "错误提示");
                    return;
                }
                else
                {
                    // Any match of PATTERN on the stripped text aborts the send before HexToByte
                    // can throw on a bad digit pair.
                    if (IsIllegalHexadecimal(stringIO) == true)
                    {
                        MessageBox.Show("HEX输入不合法，包含非hex 字母 请更改！", "错误提示");
                        return;
                    }
                    else
                    {
                        /* 十六进制发送 */
                        byte[] sendBuf = HexToByte(stringIO);
                        // A failed Write shows the error and returns before nCount_Tx is
                        // increased, so the counter only covers bytes the port accepted.
                        try
                        {
                            if (serialPort.IsOpen)
                            {
                                /* 串口发送数据 */
                                serialPort.Write(sendBuf, 0, sendBuf.Length);
                            }
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message, "错误提示");
                            return;
                        }
                        /* 记录已发送字节数 */
                        nCount_Tx += sendBuf.Length;
                        Setlabel_TXThread = new Thread(new ThreadStart(Setlabel_TXThreadProcSafe));
                        Setlabel_TXThread.Start();
                    }
                }
            }
            else
            {
                // The string is written through the port's configured encoding. nCount_Tx grows by
                // the character count of data.
                serialPort.Write(data);
                nCount_Tx += data.Length;
                Setlabel_TXThread = new Thread(new ThreadStart(Setlabel_TXThreadProcSafe));
                Setlabel_TXThread.Start();
            }

            // textBox_receive is used as the lock object around the echo, so other code that locks
            // it does not interleave text with it.
            lock (textBox_receive)
            {
                /* ！！使用共享资源！！ */
                textBox_receive.AppendText(Environment.NewLine);
                /* 变色设/置 */
                var temp = textBox_receive.SelectionFont;
                // XOR with Bold flips the bold bit: regular text becomes bold, and an already bold
                // selection font becomes regular.
                var bold = new Font(temp, temp.Style ^ FontStyle.Bold);
                textBox_receive.SelectionFont = bold;

                textBox_receive.Focus();
                // The colour and font set here apply to text appended next. They are put back to
                // black and the saved font after the append.
                textBox_receive.SelectionColor = Color.Green;
                // The echo shows the text exactly as typed, with "->> " in front. In hex mode that
                // means before spaces and 0x prefixes were removed.
                data = "->> " + data + Environment.NewLine;

                textBox_receive.AppendText(data);
                textBox_receive.ScrollToCaret();

                /* change 恢复设置黑色 */
                textBox_receive.SelectionColor = Color.Black;
                // temp is the font saved before the toggle, so later text returns to the previous
                // style.
                textBox_receive.SelectionFont = temp;
                textBox_receive.Focus();
            }
        }

        /// <summary>
        /// Returns true if any character falls in U+4E00 to U+9FA5, the main CJK Unified Ideographs
        /// range. An empty string returns false.
        /// </summary>
        public bool IsIncludeChinese(string str)
        {
            Regex regex = new Regex(@"[\u4e00-\u9fa5]");
            // Match stops at the first hit, so one such character anywhere is enough.
            return regex.Match(str).Success;//m1.Success表示有中文
        }

        /// <summary>
        /// Returns true when PATTERN matches the text after spaces are removed. button1_Click
        /// treats true as a reason to refuse the send.
        /// </summary>
        public bool IsIllegalHexadecimal(string hex)
        {
            hex = hex.Replace(" ", "");
            return Regex.IsMatch(hex, PATTERN);
        }

        //code是一个发送过去的十六进制字符串类型的数据
        //将一个字符串转换为16进制数据
        private byte[] HexToByte(string msg)
        {
            // Spaces are removed so that digit pairs line up. Callers are expected to have
            // stripped 0x prefixes already.
            msg = msg.Replace(" ", "");      //移除空格
            //如果字符串长度为奇数，默认在前面补0
            if (msg.Length % 2 == 1)
            {
                // An odd count gets its extra zero at the front: "ABC" becomes "0ABC" and then the
                // bytes 0x0A and 0xBC.
                msg = "0" + msg;
            }
            // Each pair of hex digits fills one byte. Convert.ToByte with base 16 throws
            // FormatException on a pair that is not hex.
            byte[] buffer = new byte[msg.Length / 2];
            for (int i = 0; i < msg.Length; i += 2)
            {
                buffer[i / 2] = (Convert.ToByte(msg.Substring(i, 2), 16));
            }
            return buffer;
        }

        private void textBox_receive_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            // Process.Start with the link text lets the operating system open it with its default
            // handler. The started process is kept in p.
            p = Process.Start(e.LinkText);     //OK 转到文件路径
        }

        //对发送框进行16进制和ASCII之间转换
        private void radioButtonHEX_CheckedChanged(object sender, EventArgs e)
        {
            // Converts the send box between hex and characters when the format radio buttons
            // change. An empty box is left alone.
            string text = TX_box.Text;
            if (text != "")
            {
                // ASCII has just become checked, so the box holds hex: "41 42" is stripped to
                // "4142" and becomes "AB". In the other direction, "AB" becomes "41 42 ".
                if (radioButtonASCII.Checked == true)//把HEX格式切换到字符格式
                {
                    text = text.Replace("0x", "");
                    text = text.Replace("0X", "");
                    text = text.Replace(" ", "");
                    string restr = Data_Hex_Asc(text);
                    TX_box.Text = restr;
                }
                else//把字符格式切换到16进制格式
                {
                    string restr = Data_Asc_Hex(text);
                    TX_box.Text = restr;
                }
            }
        }

        /// 将十六进制字符串转换为ASCII字符串
        public string Data_Hex_Asc(string Data)
        {
            // Turns each pair of hex digits into one character whose code is that value, from 0 to
            // 255.
            string t = "";
            string restr = "";
            // Two digits are consumed per pass, so "4142" gives "A" and then "B".
            while (Data.Length >= 2)
            {
                t = Convert.ToChar(Convert.ToUInt32(Data.Substring(0, 2), 16)).ToString();
                restr += t;
                Data = Data.Substring(2, Data.Length - 2);
            }
            // A single digit left over is padded at its front: "414" gives "A" and then the
            // character with code 4. Unlike HexToByte, the extra zero goes only on the last digit,
            // not the first.
            if (Data.Length > 0)
            {
                Data = "0" + Data;
                t = Convert.ToChar(Convert.ToUInt32(Data.Substring(0, 2), 16)).ToString();
                restr += t;
            }
            return restr;
        }
        /// <summary>
        /// Writes each character as its hex code followed by a space, so the result always ends in
        /// a space. Conversion.Hex gives upper-case digits, and one-digit codes are padded to two:
        /// a tab becomes "09 ".
        /// </summary>
        public string Data_Asc_Hex(string Data)
        {
            string TData;
            string restr = "";
            while (Data.Length > 0)
            {
                TData = Conversion.Hex(Strings.Asc(Data.Substring(0, 1)));
                Data = Data.Substring(1, Data.Length - 1);
                if (TData.Length == 1)
                    TData = "0" + TData;
                restr = restr + TData + " ";
            }
            return restr;
        }

        /// <summary>
        /// Toggles whether received text is shown or held back. stopDisplay collects text
        /// elsewhere. Switching away from "显示接收" starts it empty, and switching back appends
        /// whatever it collected before clearing it.
        /// </summary>
        private void buttonRX_Click(object sender, EventArgs e)//停止消息显示
        {
            if (buttonRX.Text == "显示接收")
            {
                buttonRX.Text = "暂停显示";
                stopDisplay = "";
            }
            else
            {
                // The held text is appended in one piece and the box scrolled to the end, so
                // nothing received during the pause is lost from view.
                textBox_receive.AppendText(stopDisplay);
                textBox_receive.ScrollToCaret();
                /* 暂停显示过，须进行处理 */
                stopDisplay = "";
                buttonRX.Text = "显示接收";
            }

        }

        //ASCII接收框设置
        private void RXDisplayASCII_CheckedChanged(object sender, EventArgs e)
        { }

        private void RXDisplayHEX_CheckedChanged(object sender, EventArgs e)
        { }

        private void radioButtonHEX_CheckedChanged_1(object sender, EventArgs e)
        {

        }


        /// <summary>
        /// Encodes s with the given encoding and writes each byte as "0x" plus lower-case hex with
        /// no padding and a trailing space. "A\n" in ASCII gives "0x41 0xa ".
        /// </summary>
        private string StringToHexString(string s, Encoding encode)
        {
            byte[] b = encode.GetBytes(s);//按照指定编码将string编程字节数组
            string result = string.Empty;
            for (int i = 0; i < b.Length; i++)//逐字节变为16进制字符
            {
                result += "0x" + Convert.ToString(b[i], 16) + " ";
            }
            return result;
        }

        //校准FOC系数按钮
        private void calibration_button_Click(object sender, EventArgs e)
        {
            // _count counts 1 ms polls while waiting for the device's six-byte reply to "Uc".
            int _count = 0;
            byte[] readMpSendBytes = new byte[2];
            /* 确认串口已打开 */
            if (serialPort.IsOpen == true)
            {
                // Starts a calibration run. It clears the calibration buffer and plot, puts the
                // device in calibration mode, and reads its pole pair reply. On a valid reply it
                // sets _calibrateFlag, so scomReceiveData reads fixed-size calibration frames from
                // then on.
                calibrate_count = 0;
                try
                {
                    // This is the same lock the receive loop takes when it writes calibration
                    // frames, so clearing cannot interleave with a write.
                    lock (calibrationFIFO)
                    {
                        /* 清空校准队列 */
                        calibrationFIFO.Clear(calibrationFIFO.DataEnd);
                    }
                }
                catch (Exception ex)
                {
                    // Failures while clearing are shown only in debug mode, and the run goes on.
                    if (_debug == true)
                        MessageBox.Show(ex.Message);
                    if (_debug == true)
                        MessageBox.Show("button2_Click->lock (calibrationFIFO)", "button2_Click");
                }
                finally { }
                // npp is 0 if polepairs holds something that is not a number. The value is
                // replaced by the device reply if the handshake succeeds.
                int.TryParse(polepairs.Text, out npp);
                #region
                /* 波形图上的数据统统清空 */
                /* UI界面内容：1.选中界面2为波形界面 2.x1,y1-y3列表全部都清空(不然会一直画之前的数据) 3.清空波形图上面数据点。*/
                tabControl1.SelectedIndex = 2;
                // All six series lists are emptied before the graph is reloaded; the graph gets
                // one loaded series and two added ones.
                _x1.Clear();
                _y1.Clear();
                _x2.Clear();
                _y2.Clear();
                _x3.Clear();
                _y3.Clear();
                zGraph1.f_ClearAllPix();
                zGraph1.f_reXY();
                zGraph1.f_LoadOnePix(ref _x1, ref _y1, Color.Red, 2);
                zGraph1.f_AddPix(ref _x2, ref _y2, Color.Blue, 3);
                zGraph1.f_AddPix(ref _x3, ref _y3, Color.FromArgb(0, 128, 192), 2);
                #endregion
                /* 发送ESC与字符's'进入标定模式 */
                readMpSendBytes[0] = 0x1B;
                serialPort.Write(readMpSendBytes, 0, 1);
                // The 20 ms pauses separate the ESC byte from the "s" and from the drain below.
                // They block the form's thread while they last.
                Thread.Sleep(20);
                serialPort.Write("s");
                Thread.Sleep(20);

                // Sized from BytesToRead plus 1024 spare bytes, because the Read below takes the
                // count again and more may have arrived in between.
                byte[] caldata = new byte[serialPort.BytesToRead + 1024];

                /* 读串口----清空Buffer */
                // Mono's Read waits for data even for 0 bytes and then throws TimeoutException.
                if (serialPort.BytesToRead > 0)
                serialPort.Read(caldata, 0, serialPort.BytesToRead);

                /* 获取待校准电机极对数 */
                /* 置等待电机极对数标志 */
                _waitCalNppFlag = true;

                /* 发送请求指令 */
                serialPort.Write("Uc");
                // _waitCalNppFlag was set before "Uc" went out. That keeps scomReceiveData from
                // reading, so the reply stays in the port buffer for this method.
                Thread.Sleep(20);


                /* 等待回复残留 */
                while (serialPort.BytesToRead < 6)
                {
                    // The wait gives up after 15 polls of about 1 ms each. Actual time depends on
                    // how long Sleep(1) really takes.
                    _count++;
                    Thread.Sleep(1);
                    if (_count >= 15)//等待15次
                    {
                        _waitCalNppFlag = false;
                        // The message runs on its own thread so the handler can return at once.
                        // _waitCalNppFlag has already been cleared, so the receive loop starts
                        // reading again.
                        Thread th = new Thread(() => MessageBox.Show("设备无应答，请重新校准！！", "提示"));
                        th.Start();
                        return;
                    }
                }
                /* 当数据不少于6字节，将数据读入Buffer */
                byte[] bufc = new byte[6];
                // Reads exactly six bytes: 'c', a four-byte pole pair count, then 'U'. Extra bytes
                // stay for the receive loop.
                serialPort.Read(bufc, 0, 6);


                /* 判断通信数据是否正常 */
                if (bufc[0] == 'c' && bufc[5] == 'U')
                {
                    // BitConverter uses this machine's byte order; on a little-endian PC the bytes
                    // 'c', 07, 00, 00, 00, 'U' give 7.
                    npp = BitConverter.ToInt32(bufc, 1);
                    // After the header line, _calibrateFlag is set before _waitCalNppFlag is
                    // cleared, so the receive loop goes straight into its calibration branch when
                    // it resumes.
                    string _npp = npp.ToString();

                    /* 填充newline */
                    string data = "    _refer     _real     _err     _raw   _count " + Environment.NewLine;
                    /* 尝试进入原子操作上下文 */
                    if (Monitor.TryEnter(serialPortRxFIFO, 100))
                    {
                        // data.Length is the character count. It equals the UTF-8 byte count
                        // because the header is plain ASCII. If the lock is not won within 100 ms,
                        // the header is dropped.
                        try
                        {
                            /* 将数据扔进串口接收缓冲 */
                            serialPortRxFIFO.WriteBuffer(System.Text.Encoding.UTF8.GetBytes(data), 0,
                                data.Length);
                        }
                        finally
                        {
                            /* 退出原子操作上下文 */
                            Monitor.Exit(serialPortRxFIFO);
                        }
                    }

                    /* 设置校准标志位 */
                    _calibrateFlag = true;
                    /* 清等待电机极对数标志 */
                    _waitCalNppFlag = false;
                    // The box is posted to the form's thread, so the handler returns at once. Under
                    // Mono a box on its own thread can hang the form while it scrolls the receive box.
                    BeginInvoke(new Action(() => MessageBox.Show("待校准电机极对数为：" + _npp, "提示")));
                }
                else
                {
                    // On a malformed reply both flags are cleared, and the receive loop goes back
                    // to normal parsing of 16-byte chunks.
                    Thread th = new Thread(() => MessageBox.Show("数据传输错误！", "提示"));
                    th.Start();
                    _waitCalNppFlag = false;
                    _calibrateFlag = false;
                }
            }
            else
            {
                // Nothing is sent and no flags change when the port is closed.
                System.Windows.Forms.MessageBox.Show("请先打开串口！", "提示");
            }
        }
        /// <summary>
        /// 安全的串口数据接受
        /// </summary>
        private void scomReceiveData()
        {
            /* 校准数据帧长度 */
            int calFrameLength = Marshal.SizeOf(default(calibtation_Fream));
            // clbuf holds one calibration frame, sized to the unmanaged size of calibtation_Fream,
            // and is reused for every frame read.
            byte[] clbuf = new byte[calFrameLength];

            /* 主状态机 */
            while (true)
            {
                // The loop never leaves this while. It ends only when the process exits, and the 1
                // ms sleep limits how often it polls.
                Thread.Sleep(1);
                /* 当串口打开时方开启协议解析栈 */
                if (comOpenFlag == true)
                {
                    // Each nested test must be false before the port is read. Any of these mode
                    // flags keeps the loop from reading while it is set.
                    if (_closing == false)
                    {
                        if (_formclosing == false)
                        {
                            if (serialPort.IsOpen == true)
                            {
                                if (_download == false)
                                {
                                    if (sendCalibrateDataFlag == false)
                                    {
                                        if (_sendMPFlag == false)
                                        {
                                            if (_ReadAllMPFlag == false)
                                            {
                                                if (_WriteAllMPFlag == false)
                                                {
                                                    if (_WriteTuneMPFlag == false)
                                                    {
                                                        if (_MPreCalculateFlag == false)
                                                        {
                                                            if (_readversion == false)
                                                            {
                                                                /* 标识进入监听栈 */
                                                                if (_waitCalNppFlag == false)
                                                                {
                                                                    // From here to the end of the pass, _listening tells
                                                                    // CloseCurrentPort that a Read may be under way.
                                                                    _listening = true;
                                                                    /* 校准模式 */
                                                                    string TmpStr = "";
                                                                    // In calibration mode only whole frames are read.
                                                                    // With two and a half frames buffered, two are read
                                                                    // and the partial one waits for a later pass.
                                                                    if (_calibrateFlag == true)
                                                                    {
                                                                        while (serialPort.BytesToRead >= calFrameLength && serialPort.IsOpen == true)
                                                                        {
                                                                            if (serialPort.IsOpen == true)
                                                                            {
                                                                                /* 截取一个校准数据帧 */
                                                                                serialPort.Read(clbuf, 0, calFrameLength);
                                                                                /* 将该帧数据扔进缓冲区 */
                                                                                lock (calibrationFIFO)
                                                                                {
                                                                                    // Each frame goes into calibrationFIFO under its
                                                                                    // lock, the same lock calibration_button_Click takes
                                                                                    // to clear it.
                                                                                    calibrationFIFO.WriteBuffer(clbuf, 0, calFrameLength);
                                                                                }
                                                                            }
                                                                        }
                                                                        // Sleep(0) gives up the rest of the time slice
                                                                        // before _listening is cleared.
                                                                        Thread.Sleep(0);
                                                                    }
                                                                    else if (serialPort.BytesToRead > 0)
                                                                    {
                                                                        // Any exception in normal parsing is handled by the
                                                                        // catch below, which also clears _listening.
                                                                        try
                                                                        {
                                                                            // _towrite tracks how many received bytes are still
                                                                            // unread, so the loop knows when fewer than 16
                                                                            // remain.
                                                                            int _towrite = serialPort.BytesToRead;
                                                                            // Input is cut into 16-byte chunks while at least 16
                                                                            // bytes remain. CAN frames are 16 bytes, starting
                                                                            // with 0xAA and ending with 0x55.
                                                                            while (_towrite >= 16 && serialPort.IsOpen == true)
                                                                            {
                                                                                // The count is taken again before each chunk so that
                                                                                // bytes arriving meanwhile are included, and then 16
                                                                                // is subtracted for the chunk about to be read.
                                                                                _towrite = serialPort.BytesToRead;
                                                                                byte[] buf = new byte[16];
                                                                                if (serialPort.IsOpen == true)
                                                                                {
                                                                                    _towrite -= 16;
                                                                                    serialPort.Read(buf, 0, 16);
                                                                                    #region 判断是否为CAN通讯帧
                                                                                    // Fast path: a chunk that starts with 0xAA and ends
                                                                                    // with 0x55 goes whole to canRxFIFO. continue moves
                                                                                    // on to the next chunk.
                                                                                    if (buf[0] == 0xaa && buf[15] == 0x55)
                                                                                    {
                                                                                        /* 将数据扔进can接收缓冲 */
                                                                                        lock (canRxFIFO)
                                                                                        {
                                                                                            canRxFIFO.WriteBuffer(buf, 0, 16);
                                                                                        }
                                                                                        continue;
                                                                                    }
                                                                                    // pre_len walks the chunk looking for a 0xAA at a
                                                                                    // later offset. The bytes before it are treated as
                                                                                    // serial data, and the 0xAA as the start of a frame
                                                                                    // split across this chunk and the next bytes.
                                                                                    byte pre_len = 0;
                                                                                    while (pre_len < 16)
                                                                                    {
                                                                                        //从buffer中搜索0xaa，然后判断最后一位是否为0x55,进而认定是一帧
                                                                                        //只取整个buffer的pre_len位存在串口缓冲区里
                                                                                        if (buf[pre_len] == 0xaa)
                                                                                        {
                                                                                            // At offset 0 the same test as the fast path is
                                                                                            // repeated. If buf[15] is not 0x55, the scan just
                                                                                            // moves on to offset 1.
                                                                                            if (pre_len == 0)
                                                                                            {
                                                                                                if (buf[15] == 0x55)
                                                                                                {
                                                                                                    /* 将数据扔进can接收缓冲 */
                                                                                                    lock (canRxFIFO)
                                                                                                    {
                                                                                                        canRxFIFO.WriteBuffer(buf, 0, 16);
                                                                                                    }
                                                                                                    pre_len = 16;
                                                                                                }
                                                                                            }
                                                                                            else//（数据陷阱法）这里结合后话使用   //将CAN数据帧中的 0xaa给及时找出来
                                                                                            {
                                                                                                // Finishing a frame that starts at offset pre_len
                                                                                                // needs exactly pre_len more bytes. With 0xAA at
                                                                                                // offset 5, the chunk holds 11 frame bytes and 5
                                                                                                // more are read. If fewer are available, the whole
                                                                                                // chunk is treated as serial data.
                                                                                                if (_towrite >= pre_len)
                                                                                                {
                                                                                                    byte[] tmp_buf = new byte[1024];
                                                                                                    //向FIFO缓冲 继续读取多几个字节
                                                                                                    if (serialPort.IsOpen == true)
                                                                                                    {
                                                                                                        serialPort.Read(tmp_buf, 0, pre_len);
                                                                                                        _towrite -= pre_len;
                                                                                                        // The sixteenth byte of the candidate frame is the
                                                                                                        // last one just read, so it must be 0x55.
                                                                                                        if (tmp_buf[pre_len - 1] == 0x55)//补充一次继续读取多几个字节的数据帧（保证数据帧安全性)
                                                                                                        {
                                                                                                            byte[] broke_buf = new byte[16];
                                                                                                            /* 将两次数据拼接为一帧 */
                                                                                                            Array.Copy(buf, pre_len, broke_buf, 0, 16 - pre_len);
                                                                                                            // The frame is buf[pre_len..15] followed by the
                                                                                                            // pre_len new bytes. The bytes before pre_len go to
                                                                                                            // the serial FIFO and to TmpStr.
                                                                                                            Array.Copy(tmp_buf, 0, broke_buf, 16 - pre_len, pre_len);
                                                                                                            lock (canRxFIFO)
                                                                                                            {
                                                                                                                canRxFIFO.WriteBuffer(broke_buf, 0, 16);
                                                                                                            }
                                                                                                            lock (serialPortRxFIFO)
                                                                                                            {
                                                                                                                serialPortRxFIFO.WriteBuffer(buf, 0, pre_len);
                                                                                                                TmpStr += Encoding.Default.GetString(buf, 0, pre_len);
                                                                                                            }
                                                                                                            // Setting 16 ends the scan of this chunk.
                                                                                                            pre_len = 16;
                                                                                                        }
                                                                                                        else
                                                                                                        {
                                                                                                            /* 不属于CAN的数据直接下载串口数据缓冲 */
                                                                                                            lock (serialPortRxFIFO)
                                                                                                            {
                                                                                                                // No 0x55 at the end, so the bytes before the 0xAA
                                                                                                                // go to serial data. buf is then rebuilt from its
                                                                                                                // remaining bytes plus the new ones.
                                                                                                                serialPortRxFIFO.WriteBuffer(buf, 0, pre_len);
                                                                                                                TmpStr += Encoding.Default.GetString(buf, 0, pre_len);
                                                                                                            }
                                                                                                            byte[] _temp = new byte[16];//这个数组是用来拼接的 拼凑到这里来统一处理 !
                                                                                                            Array.Copy(buf, pre_len, _temp, 0, 16 - pre_len);
                                                                                                            Array.Copy(tmp_buf, 0, _temp, 16 - pre_len, pre_len);
                                                                                                            Array.Copy(_temp, 0, buf, 0, 16);
                                                                                                            // The scan restarts at offset 0 of the rebuilt
                                                                                                            // chunk. continue skips the pre_len++ below, so
                                                                                                            // offset 0 is checked.
                                                                                                            pre_len = 0;
                                                                                                            //从拼接后的数据帧头部重新检查
                                                                                                            continue;
                                                                                                        }
                                                                                                    }
                                                                                                }
                                                                                                else
                                                                                                {
                                                                                                    /* 不属于CAN的数据直接下载串口数据缓冲 */
                                                                                                    lock (serialPortRxFIFO)
                                                                                                    {
                                                                                                        // Too few bytes to complete the frame, so all 16
                                                                                                        // bytes, including the 0xAA, go to serial data.
                                                                                                        serialPortRxFIFO.WriteBuffer(buf, 0, 16);
                                                                                                        TmpStr += Encoding.Default.GetString(buf, 0, 16);
                                                                                                    }
                                                                                                    // Setting 16 also keeps the pre_len == 15 test below
                                                                                                    // from writing the same chunk a second time.
                                                                                                    pre_len = 16;
                                                                                                }
                                                                                            }
                                                                                        }

                                                                                        /* 剩余为非CAN数据 */
                                                                                        if (pre_len == 15)
                                                                                        {
                                                                                            /* 不属于CAN的数据直接下载串口数据缓冲 */
                                                                                            lock (serialPortRxFIFO)
                                                                                            {
                                                                                                // Reached only when the scan gets to offset 15
                                                                                                // without writing anything. The whole chunk is then
                                                                                                // plain serial data.
                                                                                                serialPortRxFIFO.WriteBuffer(buf, 0, 16);
                                                                                                TmpStr += Encoding.Default.GetString(buf, 0, 16);
                                                                                            }
                                                                                        }
                                                                                        // On the next offset, pre_len is at most 16, so the
                                                                                        // while ends whenever a branch above sets it to 16.
                                                                                        pre_len++;
                                                                                    }
                                                                                    #endregion
                                                                                }
                                                                            }
                                                                            #region 直接串口数据帧不足16字节数据保存
                                                                            // Fewer than 16 bytes left are read as serial data
                                                                            // in one piece and are not checked for 0xAA.
                                                                            if (_towrite < 16 && _towrite > 0)
                                                                            {
                                                                                // The 1024 spare bytes are not used; only _towrite
                                                                                // bytes are read and stored.
                                                                                byte[] _buf = new byte[_towrite + 1024];
                                                                                if (serialPort.IsOpen == true)
                                                                                {
                                                                                    serialPort.Read(_buf, 0, _towrite);
                                                                                    lock (serialPortRxFIFO)
                                                                                    {
                                                                                        serialPortRxFIFO.WriteBuffer(_buf, 0, _towrite);
                                                                                        TmpStr += Encoding.Default.GetString(_buf, 0, _towrite);
                                                                                    }
                                                                                }
                                                                            }
                                                                            #endregion
                                                                            #region 程序自动下载
                                                                            // saveReceiveData keeps serial text across passes,
                                                                            // so an "OK" or "ERROR" split over two reads is
                                                                            // still found.
                                                                            if (_downloadmode == true)
                                                                            {
                                                                                /* 累计串口数据 */
                                                                                saveReceiveData += TmpStr;
                                                                                /* 收到OK */
                                                                                if (saveReceiveData.Contains("OK") == true)
                                                                                {
                                                                                    // Only the text after the last "OK" is kept, so
                                                                                    // "..OK..OK12" leaves "12" and one OK sends one
                                                                                    // packet. When OK and ERROR are both present, only
                                                                                    // this branch runs.
                                                                                    saveReceiveData = saveReceiveData.Substring(saveReceiveData.LastIndexOf("OK") + 2, saveReceiveData.Length - saveReceiveData.LastIndexOf("OK") - 2);
                                                                                    sendNextFrame();
                                                                                    // Any reply resets _updatecount, the idle counter
                                                                                    // behind the download timeout below.
                                                                                    _updatecount = 0;
                                                                                }
                                                                                /* 收到ERROR */
                                                                                else if (saveReceiveData.Contains("ERROR") == true)
                                                                                {
                                                                                    // The text after the last "ERROR" is kept, and the
                                                                                    // last stored frame is written again.
                                                                                    saveReceiveData = saveReceiveData.Substring(saveReceiveData.LastIndexOf("ERROR") + 5, saveReceiveData.Length - saveReceiveData.LastIndexOf("ERROR") - 5);
                                                                                    resendFrame();
                                                                                    _updatecount = 0;
                                                                                }
                                                                                /* 收到升级完成 */
                                                                                else if (saveReceiveData.Contains("Update firmware completed") == true)
                                                                                {
                                                                                    /* 下载状态回复 */
                                                                                    _downloadmode = false;
                                                                                    // Leaving download mode stops the text collection
                                                                                    // above. The buffer is emptied so a later download
                                                                                    // starts fresh.
                                                                                    _updatecount = 0;
                                                                                    /* 缓冲区回收 */
                                                                                    saveReceiveData = "";
                                                                                }
                                                                            }
                                                                            #endregion
                                                                        }
                                                                        catch (Exception ex)
                                                                        {
                                                                            // Errors are shown only in debug mode.
                                                                            if (_debug == true)
                                                                                MessageBox.Show(ex.Message);
                                                                            if (_debug == true)
                                                                                MessageBox.Show("calibrateFlag-出错啦啦啦！", "scomReceiveData");
                                                                            // Leaves the reading section, so CloseCurrentPort need not wait.
                                                                            _listening = false;
                                                                            // continue starts the next pass at once. _listening
                                                                            // was cleared just before, so CloseCurrentPort is
                                                                            // not left waiting.
                                                                            continue;
                                                                        }
                                                                        // A short pause after each batch of parsed serial
                                                                        // data.
                                                                        Thread.Sleep(1);
                                                                    }
                                                                    /* 升级过程中设备长时间无数据，则超时退出下载模式 */
                                                                    else if (_downloadmode == true)
                                                                    {
                                                                        /* 累加升级超时计数 */
                                                                        _updatecount++;
                                                                        /* 检查超时程度 */
                                                                        /* 已超时 */
                                                                        if (_updatecount >= 1500)
                                                                        {
                                                                            /* 重置计数 */
                                                                            _updatecount = 0;
                                                                            //结束升级状态
                                                                            _downloadmode = false;
                                                                            // The timeout is about 1500 passes in a row with no
                                                                            // bytes to read, each with at least a 1 ms sleep.
                                                                            // The progress bar and label are set back to zero.
                                                                            SetprogressBar1(0);
                                                                            SetlabelProcess("0.0%");
                                                                            //下载状态复位
                                                                            saveReceiveData = "";
                                                                            // MessageBox.Show blocks this loop, with _listening
                                                                            // still true, until the box is dismissed.
                                                                            MessageBox.Show("设备响应超时，请重新升级！", "错误！");
                                                                        }
                                                                    }
                                                                    // This is cleared at the end of every pass,
                                                                    // whichever branch ran, so CloseCurrentPort can
                                                                    // continue.
                                                                    _listening = false;
                                                                }
                                                            }
                                                            
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
