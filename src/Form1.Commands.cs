/*
 * Event handlers and helpers for the main form that drive a device over one serial port. Several
 * handlers write bytes directly: single-byte commands, an 18-packet calibration upload with
 * per-packet acknowledgement, and a version query. Others only check the port and fields, then
 * raise flags such as _WriteAllMPFlag that DataAnalysis acts on. CAN frames go through
 * tocan.SendToCanData, and _cansendata is filled from the five MIT fields by the text-change,
 * update and send handlers. The calibration upload and the version read both start by writing
 * 0x1b, then "s", then draining the input, before their own protocol begins.
 */
namespace IAP_Download_USART
{
    using DM_TOOLS_USART.promptForm;
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO.Ports;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;

    public partial class Form1 : Form
    {
        /// <summary>
        /// Uploads this.lut and this.eoffset to the device in 18 packets and waits for a 2-byte
        /// acknowledgement after each one. The first missing or wrong acknowledgement ends the
        /// transfer, so packets after it are never sent. A closed port only shows an error box.
        /// </summary>
        private void SendCalibrateData()
        {
            byte packetIndex = 0;
            byte ackLength = 2;
            if (this.serialPort.IsOpen)
            {
                // Only the first byte, 0x1b, is written. After it, "s" is sent with 200 ms pauses,
                // and the input is drained so that old bytes can't be read as an acknowledgement.
                byte[] sendData = new byte[] { 0x1b, 0 };
                this.serialPort.Write(sendData, 0, 1);
                Thread.Sleep(200);
                this.serialPort.Write("s");
                Thread.Sleep(200);
                // The buffer is BytesToRead plus 1024 because Read asks for BytesToRead again. Up
                // to 1024 bytes that arrive between the two queries still fit.
                byte[] flushBuffer = new byte[this.serialPort.BytesToRead + 1024];
                // Mono's Read waits for data even for 0 bytes and then throws TimeoutException.
                if (this.serialPort.BytesToRead > 0)
                this.serialPort.Read(flushBuffer, 0, this.serialPort.BytesToRead);
                byte[] ackBuffer = new byte[ackLength];
                // The packet length is the marshalled size of CAL_PKG_DATA. The 60-byte copy at
                // offset 2 needs at least 62 bytes, and the two trailer bytes (flag and index) are
                // always the last two bytes. The one buffer is reused for all 18 packets.
                byte[] packet = new byte[Marshal.SizeOf<CAL_PKG_DATA>()];
                // The header 0x55 and the command 100 stay fixed. The acknowledgement check
                // expects 100 echoed back.
                packet[0] = 0x55;
                packet[1] = 100;
                // Every packet before the last carries flag 15. Packet 17 overwrites it with 2 to
                // mark the end.
                packet[packet.Length - 2] = 15;
                packetIndex = 0;
                // Indices 0 to 16 each carry 60 bytes of lut, and index 17 carries the last 4, so
                // 17*60+4 = 1024 lut bytes are sent. For example, index 3 copies lut[180..239]
                // into packet[2..61].
                while (packetIndex < 18)
                {
                    if (packetIndex == 17)
                    { //DAT
                        byte[] offsetBytes = System.BitConverter.GetBytes(this.eoffset);
                        // The final packet takes lut[1020..1023] at offset 2 and the 4 bytes of
                        // eoffset, from BitConverter in machine byte order, at offset 6.
                        System.Buffer.BlockCopy(this.lut, packetIndex * 60, packet, 2, 4);
                        System.Buffer.BlockCopy(offsetBytes, 0, packet, 6, 4);
                    }
                    else
                    {
                        System.Buffer.BlockCopy(this.lut, packetIndex * 60, packet, 2, 60);
                    }
                    if (packetIndex == 17) //end flag
                    { packet[packet.Length - 2] = 2; }

                    // The last byte carries the packet index, which the device must echo in
                    // ackBuffer[1].
                    packet[packet.Length - 1] = packetIndex;
                    this.serialPort.Write(packet, 0, packet.Length);
                    Thread.Sleep(10);
                    // nCount_Tx adds up every byte written by this upload, acknowledged or not.
                    this.nCount_Tx += packet.Length;
                    int waitCount = 0;
                    // Polls about once per millisecond for the 2-byte acknowledgement and gives up
                    // after 31 polls: a timed message box is shown once and the transfer ends.
                    while ((this.serialPort.BytesToRead < ackLength) && (waitCount < 31))
                    {
                        Thread.Sleep(1);
                        waitCount++;
                    }
                    // Still fewer than 2 bytes after the polling loop counts as no reply. The
                    // timed box closes itself after 2000 ms.
                    if (this.serialPort.BytesToRead < ackLength)
                    {
                        ShowMsg msg = new ShowMsg();
                        msg.ShowMessageBoxTimeout("设备无应答，传输失败！！" + Environment.NewLine + "该窗口即将自动退出！", "错误提示", MessageBoxButtons.OK, 2000);
                        return;
                    }
                    // Exactly two bytes are consumed. Anything beyond them stays in the input for
                    // the next packet's check.
                    this.serialPort.Read(ackBuffer, 0, ackLength);
                    // The acknowledgement must echo 100 (the same value as packet[1]) and then the
                    // packet index. On a mismatch the input is drained and the transfer ends.
                    if ((ackBuffer[0] != 100) || (ackBuffer[1] != packetIndex))
                    {
                        MessageBox.Show("接收失败！");
                        byte[] discardBuffer = new byte[this.serialPort.BytesToRead + 1024];
                        // Mono's Read waits for data even for 0 bytes and then throws TimeoutException.
                        if (this.serialPort.BytesToRead > 0)
                        this.serialPort.Read(discardBuffer, 0, this.serialPort.BytesToRead);
                        return;
                    }
                    else if (packetIndex == 17)
                    {
                        // The success box appears only after the acknowledgement of packet 17 has
                        // matched.
                        MessageBox.Show("传输成功！");
                    }
                    packetIndex++;
                }
            }
            else
            { MessageBox.Show("串口异常关闭，请检查设备链接！", "错误！"); }
        }


        /// <summary>
        /// Opens the about dialog modally.
        /// </summary>
        private void pictureBox5_Click(object sender, EventArgs e)
        {
            AboutBox1 box = new AboutBox1();
            box.ShowDialog();
        }

        /// <summary>
        /// Switches which of the four mode panels is visible and which tuning fields can be edited.
        /// Index 0 leaves only I_BW editable, 1 adds both KP fields, and 2 opens all five. Any
        /// other index, including -1 with nothing selected, shows panel 4 with all five read-only.
        /// </summary>
        private void CtrMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                lock (this.CtrMode)
                {
                    switch (this.CtrMode.SelectedIndex)
                    {
                        case 0:
                            this.ctrlmode1.Visible = true;
                            this.ctrlmode2.Visible = false;
                            this.ctrlmode3.Visible = false;
                            this.ctrlmode4.Visible = false;
                            this.I_BW.ReadOnly = false;
                            this.KP_ASR.ReadOnly = true;
                            this.KP_APR.ReadOnly = true;
                            this.KI_ASR.ReadOnly = true;
                            this.KI_APR.ReadOnly = true;
                            break;
                        case 1:
                            this.ctrlmode1.Visible = false;
                            this.ctrlmode2.Visible = true;
                            this.ctrlmode3.Visible = false;
                            this.ctrlmode4.Visible = false;
                            this.I_BW.ReadOnly = false;
                            this.KP_ASR.ReadOnly = false;
                            this.KP_APR.ReadOnly = false;
                            this.KI_ASR.ReadOnly = true;
                            this.KI_APR.ReadOnly = true;
                            break;
                        case 2:
                            this.ctrlmode1.Visible = false;
                            this.ctrlmode2.Visible = false;
                            this.ctrlmode3.Visible = true;
                            this.ctrlmode4.Visible = false;
                            this.I_BW.ReadOnly = false;
                            this.KP_ASR.ReadOnly = false;
                            this.KP_APR.ReadOnly = false;
                            this.KI_ASR.ReadOnly = false;
                            this.KI_APR.ReadOnly = false;
                            break;
                        default:
                            this.ctrlmode1.Visible = false;
                            this.ctrlmode2.Visible = false;
                            this.ctrlmode3.Visible = false;
                            this.ctrlmode4.Visible = true;
                            this.I_BW.ReadOnly = true;
                            this.KP_ASR.ReadOnly = true;
                            this.KP_APR.ReadOnly = true;
                            this.KI_ASR.ReadOnly = true;
                            this.KI_APR.ReadOnly = true;
                            break;
                    }
                }
            }
            catch (Exception exception)
            {
                // Exceptions are swallowed unless _debug is set, and then only their message is
                // shown.
                if (_debug)
                {
                    MessageBox.Show(exception.Message, "ReadVesion_Click");
                }
            }
        }

        /// <summary>
        /// Only requests a read by raising _sendMPFlag. The flag is raised first and lowered again
        /// when the port is closed, so nothing is sent from here.
        /// </summary>
        private void readMPButton_Click(object sender, EventArgs e)
        {
            _sendMPFlag = true;
            if (!serialPort.IsOpen)
            {
                MessageBox.Show("请先打开串口！", "提示");
                _sendMPFlag = false;
            }
        }

        /// <summary>
        /// Same pattern as readMPButton_Click, for _MPreCalculateFlag.
        /// </summary>
        private void MPreCalculateButton_Click(object sender, EventArgs e)
        {
            _MPreCalculateFlag = true;
            if (!serialPort.IsOpen)
            {
                MessageBox.Show("请先打开串口！", "提示");
                _MPreCalculateFlag = false;
            }
        }

        /// <summary>
        /// Queries the device for its application and loader versions and writes them into the two
        /// labels. _readversion stays true for the whole exchange and is cleared again on every
        /// path out, including after a caught exception.
        /// </summary>
        private void ReadVesion_Click(object sender, EventArgs e)
        {
            try
            {
                this._readversion = true;
                while (_listening) ;
                if (this.serialPort.IsOpen && this.serialPort.BytesToRead > 0)
                {
                    byte[] buffer = new byte[this.serialPort.BytesToRead + 1024];
                    this.serialPort.Read(buffer, 0, this.serialPort.BytesToRead);
                }
                if (!this.serialPort.IsOpen)
                {
                    MessageBox.Show("请先打开串口！");
                    this._readversion = false;//读取版本信息
                    return;
                }
                // The same start sequence as the calibration upload, 0x1b and then "s", with
                // shorter 20 ms pauses.
                byte[] escape = new byte[] { 0x1b, 0 };
                this.serialPort.Write(escape, 0, 1);
                Thread.Sleep(20);
                this.serialPort.Write("s");

                //清空缓存
                Thread.Sleep(20);
                byte[] buffer_empty = new byte[this.serialPort.BytesToRead + 1024];
                this.serialPort.Read(buffer_empty, 0, this.serialPort.BytesToRead);

                // A 3-byte version request. The device is expected to answer with 9 bytes.
                byte[] cmd = new byte[] { 0x55, 0x66, 0xaa };
                Thread.Sleep(10);
                //read app version
                if (!serialPort.IsOpen)
                {
                    MessageBox.Show("请先打开串口！");
                    this._readversion = false;
                    return;
                }
                this.serialPort.Write(cmd, 0, 3);

                byte replyLength = 1+4+4;//ID+app+loader版本号
                int waitCount = 0;
                // Polls about once per millisecond and gives up at the 100th poll, roughly 100 ms,
                // with a retry message.
                while ((this.serialPort.BytesToRead < replyLength) && (waitCount < 0x1ffff))
                {
                    waitCount++;
                    Thread.Sleep(1);
                    if (waitCount >= 100)
                    {
                        MessageBox.Show("设备无应答，请重试!", "温馨提示");
                        this._readversion = false;
                        return;
                    }
                }
                byte[] header = new byte[1];
                byte[] appVersion = new byte[4];
                byte[] loaderVersion = new byte[4];
                this.serialPort.Read(header, 0, 1);
                this.serialPort.Read(loaderVersion, 0, 4);
                this.serialPort.Read(appVersion, 0, 4);
                // Only a 0x66 header updates the labels. Otherwise the nine bytes are consumed
                // anyway and an error box is shown.
                if (header[0] == 0x66)
                {
                    this.APPVersion.Text = "APP   ：" + appVersion[0].ToString() + "." + appVersion[1].ToString() + "." + appVersion[2].ToString() + "." + appVersion[3].ToString();
                    this.BootloaderVersion.Text = "Loader：" + loaderVersion[0].ToString() + "." + loaderVersion[1].ToString() + "." + loaderVersion[2].ToString() + "." + loaderVersion[3].ToString();
                }
                else
                {
                    MessageBox.Show("读取版本时，数据传输错误！", "ReadVesion");
                }

            }
            catch (Exception exception)
            {
                if (_debug)
                {
                    MessageBox.Show(exception.Message, "ReadVesion_Click");
                }
            }
            this._readversion = false;
        }

        /// <summary>
        /// Raises _ReadAllMPFlag for the read to be done elsewhere, and lowers it again when the
        /// port is closed.
        /// </summary>
        private void ReadAllParam_Click(object sender, EventArgs e)
        {
            _ReadAllMPFlag = true;
            if (!serialPort.IsOpen)
            {
                MessageBox.Show("请先打开串口！", "提示");
                _ReadAllMPFlag = false;
                return;
            }
        }
        private void WriteAllParam_Click(object sender, EventArgs e)
        {
            if (!serialPort.IsOpen)
            {
                MessageBox.Show("请先打开串口！", "提示");
                _WriteAllMPFlag = false;
                return;
            }
            // All seventeen control and tuning fields must be non-empty before the write flag is
            // raised; DataAnalysis starts the write as soon as it sees the flag.
            if (POLE.Text == "" || GearRatio.Text == "" || ESC_ID.Text == "" || MST_ID.Text == ""
                || CANTIMEOUT.Text == "" || UV_Value.Text == "" || OV_Value.Text == "" || OT_Value.Text == "" || OC_Value.Text == "" || MAX_SPD.Text == ""
                || ACC_SPEED.Text == "" || DEC_SPEED.Text == "" || I_BW.Text == "" || KP_ASR.Text == "" || KP_APR.Text == "" || KI_APR.Text == "" || KI_ASR.Text == "")
            {
                _WriteAllMPFlag = false;
                // The box is shown from a separate thread, so this handler returns without waiting
                // for the user to close it.
                Thread chec = new Thread(() =>
                {
                    MessageBox.Show("参数不能为空！", "提示");
                    return;
                });
                chec.Start();
                return;
            }
            _WriteAllMPFlag = true;
        }
        /// <summary>
        /// Requires only the five tuning fields (I_BW, KP_ASR, KP_APR, KI_APR, KI_ASR) before
        /// raising _WriteTuneMPFlag. The control fields may be empty.
        /// </summary>
        private void button11_Click(object sender, EventArgs e)//Write Debug Param //
        {
            if (!serialPort.IsOpen)
            {
                MessageBox.Show("请先打开串口！", "提示");
                _WriteTuneMPFlag = false;
                return;
            }
            if (I_BW.Text == "" || KP_ASR.Text == "" || KP_APR.Text == "" || KI_APR.Text == "" || KI_ASR.Text == "")
            {
                _WriteTuneMPFlag = false;
                Thread chec = new Thread(() =>
                {
                    MessageBox.Show("参数不能为空！", "提示");
                    return;
                });
                chec.Start();
                return;
            }
            _WriteTuneMPFlag = true;
        }
        /// <summary>
        /// Raises _ReadMPFlag together with _ReadAllMPFlag, and lowers both when the port is
        /// closed.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)//Read Control Param
        {
            _ReadMPFlag = true;
            _ReadAllMPFlag = true;
            if (!serialPort.IsOpen)
            {
                MessageBox.Show("请先打开串口！", "提示");
                _ReadMPFlag = false;
                _ReadAllMPFlag = false;
                return;
            }
        }

        /// <summary>
        /// Raises _ReadTuneMPFlag together with _ReadAllMPFlag, with the same roll-back on a closed
        /// port.
        /// </summary>
        private void button8_Click(object sender, EventArgs e)//Read Debug Parma
        {
            _ReadTuneMPFlag = true;
            _ReadAllMPFlag = true;
            if (!serialPort.IsOpen)
            {
                MessageBox.Show("请先打开串口！", "提示");
                _ReadTuneMPFlag = false;
                _ReadAllMPFlag = false;
                return;
            }
        }


        private void button4_Click(object sender, EventArgs e)//Write Control Param
        {
            if (!serialPort.IsOpen)
            {
                MessageBox.Show("请先打开串口！", "提示");
                _WriteMPFlag = false;
                _WriteAllMPFlag = false;
                return;
            }
            // Only the twelve control fields are required here, before the flags are raised. The
            // five tuning fields may be empty.
            if (POLE.Text == "" || GearRatio.Text == "" || ESC_ID.Text == "" || MST_ID.Text == ""
                || CANTIMEOUT.Text == "" || UV_Value.Text == "" || OV_Value.Text == "" || OT_Value.Text == "" || OC_Value.Text == "" || MAX_SPD.Text == ""
                || ACC_SPEED.Text == "" || DEC_SPEED.Text == "")
            {
                _WriteAllMPFlag = false;
                _WriteMPFlag = false;
                Thread chec = new Thread(() =>
                {
                    MessageBox.Show("参数不能为空！", "提示");
                    return;
                });
                chec.Start();
                return;
            }
            _WriteMPFlag = true;
            _WriteAllMPFlag = true;
        }


        /// <summary>
        /// Lets a worker thread show a box. Invoke runs MessageBoxShow_F on the form's UI thread
        /// and blocks the caller until the box is closed.
        /// </summary>
        public void ShowMessage(string msg)
        {
            this.Invoke(new MessageBoxShow(MessageBoxShow_F), new object[] { msg });
        }
        private void MessageBoxShow_F(string msg)
        {//IAP use thread to showMessageBox
            MessageBox.Show(msg, "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Rejects an edit by restoring last_TX_box_text, the last text that passed. In HEX mode it
        /// rejects Chinese and non-hex characters, and otherwise it rejects only Chinese. Restoring
        /// Text raises this event again, and the restored text then passes and is stored. An empty
        /// box is never restored.
        /// </summary>
        private void TX_box_TextChanged(object sender, EventArgs e)
        {
            if (this.radioButtonHEX.Checked == true)
            {
                if (IsIncludeChinese(this.TX_box.Text))
                {

                    if (((RichTextBox)sender).Text.Length >= 1)
                    {
                        ((RichTextBox)sender).Text = last_TX_box_text;
                    }
                    MessageBox.Show("HEX输入不合法，包含中文，请更改！", "错误提示");
                    return;
                }
                if (IsIllegalHexadecimal(((RichTextBox)sender).Text))
                {
                    if (((RichTextBox)sender).Text.Length >= 1)
                    {
                        ((RichTextBox)sender).Text = last_TX_box_text;
                    }
                    MessageBox.Show("HEX输入不合法，包含非hex 字母 请更改！", "错误提示");
                    return;
                }
            }
            else
            {
                if (IsIncludeChinese(((RichTextBox)sender).Text))
                {
                    if (((RichTextBox)sender).Text.Length >= 1)
                    {
                        ((RichTextBox)sender).Text = last_TX_box_text;
                    }
                    MessageBox.Show("HEX输入不合法，包含中文，请更改！", "错误提示");
                    ((RichTextBox)sender).ScrollToCaret();
                    return;
                }

            }
            // Reached only when the text passed every check, so last_TX_box_text always holds
            // accepted content.
            last_TX_box_text = ((RichTextBox)sender).Text;
        }

        /// <summary>
        /// Writes the single byte 0x1b, the same first byte that the calibration and version
        /// routines send. With the port closed, the message is shown from its own thread.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {//Disable
            if (serialPort.IsOpen)
            {
                byte[] cmd = new byte[] { 0x1b, 0x00 };
                serialPort.Write(cmd, 0, 1);
            }
            else
            {
                Thread chec = new Thread(() =>
                {
                    MessageBox.Show("请先打开串口！", "提示");
                    return;
                });
                chec.Start();
                return;
            }
        }


        private void button5_Click(object sender, EventArgs e)//Enable
        {
            if (serialPort.IsOpen)
            {
                // Writes only 0x6d ('m'), the drive's motor-mode command.
                byte[] cmd = new byte[] { 0x6d, 0 };
                serialPort.Write(cmd, 0, 1);
            }
            else
            {
                Thread chec = new Thread(() =>
                {
                    MessageBox.Show("请先打开串口！", "提示");
                    return;
                });
                chec.Start();
                return;
            }
        }

        /// <summary>
        /// Writes the single byte 0x7a ('z'). Only the first element of cmd is sent.
        /// </summary>
        private void button6_Click(object sender, EventArgs e)//Zero
        {
            if (serialPort.IsOpen)
            {
                byte[] cmd = new byte[] { 0x7a, 0x00 };
                serialPort.Write(cmd, 0, 1);
            }
            else
            {
                Thread chec = new Thread(() =>
                {
                    MessageBox.Show("请先打开串口！", "提示");
                    return;
                });
                chec.Start();
                return;
            }
        }

        private void label27_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Sends an 8-byte CAN frame of seven 0xFF bytes and 0xFC to the ID typed in SlaveID. The
        /// exit and save-zero handlers differ only in the last byte, 0xFD or 0xFE.
        /// </summary>
        private void enterMotorMode_Click(object sender, EventArgs e)
        {
            if (!serialPort.IsOpen)
            {
                MessageBox.Show("请先打开设备！", "提示");
                return;
            }
            byte[] cmddata = new byte[] { 0xff, 0xff,0xff,0xff,0xff,0xff,0xff ,0xfc};
            tocan.SendToCanData(serialPort, cmddata, this.SlaveID.Text, 1, true);

        }

        /// <summary>
        /// Maps x linearly from [x_min, x_max] onto 0..2^bits-1 and truncates toward zero. For
        /// example, with x_min -10, x_max 10 and 12 bits, x = 0 gives 10*4095/20 = 2047.5, stored
        /// as 2047. The KeyPress handlers keep typed values inside the range before they get here.
        /// </summary>
        ushort float_to_uint(float x, float x_min, float x_max, int bits)
        {
            float span = x_max - x_min;
            float offset = x_min;
            return (ushort)((x - offset) * ((1 << bits) - 1) / span);
        }
        /// <summary>
        /// The inverse of float_to_uint. With the same example range, 2047 gives 2047*20/4095 - 10,
        /// about -0.0024, so a round trip can lose up to one step of span/4095.
        /// </summary>
        float uint_to_float(int x_int, float x_min, float x_max, int bits)
        {
            float span = x_max - x_min;
            float offset = x_min;
            return x_int * span / ((1 << bits) - 1) + offset;
        }

        /// <summary>
        /// Unchecking the continuous box while sending is on (button reads "停止") returns to the
        /// idle state. Only _canCtrlFlag and the button change, and no bytes are written here.
        /// </summary>
        private void CANSend_CheckedChanged(object sender, EventArgs e)
        {
            if (this.serialPort.IsOpen && this.CANSend.Checked == false && this.SendCAN.Text == "停止")
            {
                this._canCtrlFlag = 0;
                this.SendCAN.Text = "发送";
                this.SendCAN.BackColor = SystemColors.Control;
            }
        }
        /// <summary>
        /// The button text doubles as the state. Checked plus "发送" starts repeated sending, and
        /// checked plus "停止" stops it and writes 55 03 AA 55. Unchecked plus "发送" sends one frame.
        /// Unchecked plus "停止" does nothing beyond refreshing _cansendata.
        /// </summary>
        private void SendCAN_Click(object sender, EventArgs e)
        {
            if (this.serialPort.IsOpen == true)
            {
                // float.Parse throws on empty or non-numeric text: the message is shown and
                // nothing is sent. All five parses run before any byte is written, so a failure
                // leaves _cansendata as it was.
                try
                {
                    pos_tmp = this.float_to_uint(float.Parse(this.MIT_pos.Text), P_MIN, P_MAX, 16);
                    vel_tmp = this.float_to_uint(float.Parse(this.MIT_vel.Text), V_MIN, V_MAX, 12);
                    kp_tmp = this.float_to_uint(float.Parse(this.MIT_KP.Text), KP_MIN, KP_MAX, 12);
                    kd_tmp = this.float_to_uint(float.Parse(this.MIT_KD.Text), KD_MIN, KD_MAX, 12);
                    tor_tmp = this.float_to_uint(float.Parse(this.MIT_tor.Text), T_MIN, T_MAX, 12);
                }
                catch
                {
                    MessageBox.Show("数据输入有误，无法进行转换！", "提示");
                    return;
                }
                // Packs the five values into 8 bytes: 16-bit pos in bytes 0-1, then the 12-bit
                // vel, kp, kd and tor fields nibble-aligned. For example, vel 0xABC and kp 0x123
                // give byte2 0xAB, byte3 0xC1 and byte4 0x23.
                _cansendata[0] = (Byte)(pos_tmp >> 8);
                _cansendata[1] = (Byte)(pos_tmp & 0xFF);
                _cansendata[2] = (Byte)(vel_tmp >> 4);
                _cansendata[3] = (Byte)(((vel_tmp & 0xF) << 4) | (kp_tmp >> 8));
                _cansendata[4] = (Byte)(kp_tmp & 0xFF);
                _cansendata[5] = (Byte)(kd_tmp >> 4);
                _cansendata[6] = (Byte)(((kd_tmp & 0xF) << 4) | (tor_tmp >> 8));
                _cansendata[7] = (Byte)(tor_tmp & 0xFF);

                if (this.CANSend.Checked == true && this.SendCAN.Text == "发送")
                {
                    this._canCtrlFlag = 1;
                    // The interval comes from SendInterval as a ushort. The frame is sent once
                    // here with 1000 as the fourth argument, and _cansendflag is set for the
                    // repeating part.
                    this._canSendInterval = ushort.Parse(this.SendInterval.Text);
                    this.tocan.SendToCanData(this.serialPort, _cansendata, this.SlaveID.Text, 1000, true);
                    this._cansendflag = true;
                    this.SendCAN.Text = "停止";
                    this.SendCAN.BackColor = Color.LightGreen;
                }
                else if (this.CANSend.Checked == true && this.SendCAN.Text == "停止")
                {
                    this._canCtrlFlag = 0;
                    this.SendCAN.Text = "发送";
                    this.SendCAN.BackColor = SystemColors.Control;
                    // The stop command is written straight to the serial port, not through tocan.
                    byte[] cmd = new byte[] { 0x55, 0x03, 0xAA, 0x55 };
                    this.serialPort.Write(cmd, 0, 4);
                }
                else if (this.CANSend.Checked == false && this.SendCAN.Text == "发送")
                {
                    this.tocan.SendToCanData(this.serialPort, _cansendata, this.SlaveID.Text, 1, true);
                }

            }
            else
            {
                // With the port closed, the button is forced back to "发送", so a pending continuous
                // state is reset visually.
                this.SendCAN.Text = "发送";
                this.SendCAN.BackColor = SystemColors.Control;
                MessageBox.Show("请先打开设备！", "提示");
            }
        }

        private void exitMotorMode_Click(object sender, EventArgs e)
        {
            if (!serialPort.IsOpen)
            {
                MessageBox.Show("请先打开设备！", "提示");
                return;
            }
            //退出电机模式
            byte[] cmddata = new byte[] { 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xfD };
            tocan.SendToCanData(serialPort, cmddata, this.SlaveID.Text, 1, true);
        }

        private void saveZeroPos_Click(object sender, EventArgs e)
        {
            if (!serialPort.IsOpen)
            {
                MessageBox.Show("请先打开设备！", "提示");
                return;
            }
            // The save-zero frame: seven 0xFF bytes and then 0xFE.
            byte[] cmddata = new byte[] { 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xfE };
            tocan.SendToCanData(serialPort, cmddata, this.SlaveID.Text, 1, true);
        }


        private void canData_TextChanged(object sender, EventArgs e)
        {
            // Runs on every edit so that _cansendata always follows the five MIT fields. While a
            // field is empty or holds a lone '-' on the way to a number, the frame stays as it was.
            try
            {
                ushort pos = this.float_to_uint(float.Parse(this.MIT_pos.Text), P_MIN, P_MAX, 16);
                ushort vel = this.float_to_uint(float.Parse(this.MIT_vel.Text), V_MIN, V_MAX, 12);
                ushort kp = this.float_to_uint(float.Parse(this.MIT_KP.Text), KP_MIN, KP_MAX, 12);
                ushort kd = this.float_to_uint(float.Parse(this.MIT_KD.Text), KD_MIN, KD_MAX, 12);
                ushort tor = this.float_to_uint(float.Parse(this.MIT_tor.Text), T_MIN, T_MAX, 12);
                _cansendata[0] = (Byte)(pos >> 8);
                _cansendata[1] = (Byte)(pos & 0xFF);
                _cansendata[2] = (Byte)(vel >> 4);
                _cansendata[3] = (Byte)(((vel & 0xF) << 4) | (kp >> 8));
                _cansendata[4] = (Byte)(kp & 0xFF);
                _cansendata[5] = (Byte)(kd >> 4);
                _cansendata[6] = (Byte)(((kd & 0xF) << 4) | (tor >> 8));
                _cansendata[7] = (Byte)(tor & 0xFF);
            }
            catch
            {
            }
        }

        private void MIT_DATA_KeyPress(object sender, KeyPressEventArgs e)
        {

        }

        /// <summary>
        /// Filters keys for the position field. It allows digits, backspace, '.' and '-', but '-'
        /// only into an empty box. It allows only one '.', never as the first character and never
        /// right after a lone '-'. After a lone "0" it allows only '.' or backspace. Any other key
        /// is checked as if appended at the end of the text: it must parse and lie within
        /// P_MIN..P_MAX. For example, "1" followed by '5' is tested as 15.
        /// </summary>
        private void MIT_POS_TextBoxFloat_KeyPress(object sender, KeyPressEventArgs eKeyPress)
        {

            TextBox textBox = (TextBox)sender;
            if (eKeyPress.KeyChar >= '0' && eKeyPress.KeyChar <= '9' || eKeyPress.KeyChar == '\b' || eKeyPress.KeyChar == '.' || eKeyPress.KeyChar == '-')
            { }
            else
            { eKeyPress.Handled = true; }
            if (eKeyPress.KeyChar == '-' && (textBox.Text != ""))
            {
                eKeyPress.Handled = true;
            }
            if (eKeyPress.KeyChar == '.' && ((TextBox)sender).Text.IndexOf('.') != -1)
            {
                eKeyPress.Handled = true;
            }
            if (eKeyPress.KeyChar == '.' && ((TextBox)sender).Text == "")
            {
                eKeyPress.Handled = true;
            }
            if (eKeyPress.KeyChar != '.' && eKeyPress.KeyChar != '\b' && ((TextBox)sender).Text == "0")
            {
                eKeyPress.Handled = true;
            }
            if (((TextBox)sender).Text == "-" && eKeyPress.KeyChar == '.')
            {
                eKeyPress.Handled = true;
            }
            // Backspace and '-' skip the range check. Any other key is tested on Text plus the
            // key, whatever the caret position, and a text that won't parse also blocks the key.
            if (eKeyPress.KeyChar != '\b' && eKeyPress.KeyChar != '-')
            {
                string input = "";
                try
                {
                    input = textBox.Text + eKeyPress.KeyChar.ToString();
                    if (float.Parse(input) > P_MAX || float.Parse(input) < P_MIN)
                    {
                        eKeyPress.Handled = true;
                    }
                }
                catch
                {
                    eKeyPress.Handled = true;
                }
            }
        }

        /// <summary>
        /// Same rules as the position filter, with the range check against V_MIN..V_MAX.
        /// </summary>
        private void MIT_VEL_TextBoxFloat_KeyPress(object sender, KeyPressEventArgs eKeyPress)
        {
            TextBox textBox = (TextBox)sender;
            if (eKeyPress.KeyChar >= '0' && eKeyPress.KeyChar <= '9' || eKeyPress.KeyChar == '\b' || eKeyPress.KeyChar == '.' || eKeyPress.KeyChar == '-')
            { }
            else
            { eKeyPress.Handled = true; }
            if (eKeyPress.KeyChar == '-' && (textBox.Text != ""))
            {
                eKeyPress.Handled = true;
            }
            if (eKeyPress.KeyChar == '.' && ((TextBox)sender).Text.IndexOf('.') != -1)
            {
                eKeyPress.Handled = true;
            }
            if (eKeyPress.KeyChar == '.' && ((TextBox)sender).Text == "")
            {
                eKeyPress.Handled = true;
            }
            if (eKeyPress.KeyChar != '.' && eKeyPress.KeyChar != '\b' && ((TextBox)sender).Text == "0")
            {
                eKeyPress.Handled = true;
            }
            if (((TextBox)sender).Text == "-" && eKeyPress.KeyChar == '.')
            {
                eKeyPress.Handled = true;
            }
            if (eKeyPress.KeyChar != '\b' && eKeyPress.KeyChar != '-')
            {
                string input = "";
                try
                {
                    input = textBox.Text + eKeyPress.KeyChar.ToString();
                    if (float.Parse(input) > V_MAX || float.Parse(input) < V_MIN)
                    {
                        eKeyPress.Handled = true;
                    }
                }
                catch
                {
                    eKeyPress.Handled = true;
                }
            }
        }

        /// <summary>
        /// Same rules as the position filter, with the range check against KP_MIN..KP_MAX.
        /// </summary>
        private void MIT_KP_TextBoxFloat_KeyPress(object sender, KeyPressEventArgs eKeyPress)
        {
            TextBox textBox = (TextBox)sender;
            if (eKeyPress.KeyChar >= '0' && eKeyPress.KeyChar <= '9' || eKeyPress.KeyChar == '\b' || eKeyPress.KeyChar == '.' || eKeyPress.KeyChar == '-')
            { }
            else
            { eKeyPress.Handled = true; }
            if (eKeyPress.KeyChar == '-' && (textBox.Text != ""))
            {
                eKeyPress.Handled = true;
            }
            if (eKeyPress.KeyChar == '.' && ((TextBox)sender).Text.IndexOf('.') != -1)
            {
                eKeyPress.Handled = true;
            }
            if (eKeyPress.KeyChar == '.' && ((TextBox)sender).Text == "")
            {
                eKeyPress.Handled = true;
            }
            if (eKeyPress.KeyChar != '.' && eKeyPress.KeyChar != '\b' && ((TextBox)sender).Text == "0")
            {
                eKeyPress.Handled = true;
            }
            if (((TextBox)sender).Text == "-" && eKeyPress.KeyChar == '.')
            {
                eKeyPress.Handled = true;
            }
            if (eKeyPress.KeyChar != '\b' && eKeyPress.KeyChar != '-')
            {
                string input = "";
                try
                {
                    input = textBox.Text + eKeyPress.KeyChar.ToString();
                    if (float.Parse(input) > KP_MAX || float.Parse(input) < KP_MIN)
                    {
                        eKeyPress.Handled = true;
                    }
                }
                catch
                {
                    eKeyPress.Handled = true;
                }
            }

        }

        /// <summary>
        /// Same rules as the position filter, with the range check against KD_MIN..KD_MAX.
        /// </summary>
        private void MIT_KD_TextBoxFloat_KeyPress(object sender, KeyPressEventArgs eKeyPress)
        {
            TextBox textBox = (TextBox)sender;
            if (eKeyPress.KeyChar >= '0' && eKeyPress.KeyChar <= '9' || eKeyPress.KeyChar == '\b' || eKeyPress.KeyChar == '.' || eKeyPress.KeyChar == '-')
            { }
            else
            { eKeyPress.Handled = true; }
            if (eKeyPress.KeyChar == '-' && (textBox.Text != ""))
            {
                eKeyPress.Handled = true;
            }
            if (eKeyPress.KeyChar == '.' && ((TextBox)sender).Text.IndexOf('.') != -1)
            {
                eKeyPress.Handled = true;
            }
            if (eKeyPress.KeyChar == '.' && ((TextBox)sender).Text == "")
            {
                eKeyPress.Handled = true;
            }
            if (eKeyPress.KeyChar != '.' && eKeyPress.KeyChar != '\b' && ((TextBox)sender).Text == "0")
            {
                eKeyPress.Handled = true;
            }
            if (((TextBox)sender).Text == "-" && eKeyPress.KeyChar == '.')
            {
                eKeyPress.Handled = true;
            }
            if (eKeyPress.KeyChar != '\b' && eKeyPress.KeyChar != '-')
            {
                string input = "";
                try
                {
                    input = textBox.Text + eKeyPress.KeyChar.ToString();
                    if (float.Parse(input) > KD_MAX || float.Parse(input) < KD_MIN)
                    {
                        eKeyPress.Handled = true;
                    }
                }
                catch
                {
                    eKeyPress.Handled = true;
                }
            }
        }

        /// <summary>
        /// Same rules as the position filter, with the range check against T_MIN..T_MAX.
        /// </summary>
        private void MIT_T_TextBoxFloat_KeyPress(object sender, KeyPressEventArgs eKeyPress)
        {
            TextBox textBox = (TextBox)sender;
            if (eKeyPress.KeyChar >= '0' && eKeyPress.KeyChar <= '9' || eKeyPress.KeyChar == '\b' || eKeyPress.KeyChar == '.' || eKeyPress.KeyChar == '-')
            { }
            else
            { eKeyPress.Handled = true; }
            if (eKeyPress.KeyChar == '-' && (textBox.Text != ""))
            {
                eKeyPress.Handled = true;
            }
            if (eKeyPress.KeyChar == '.' && ((TextBox)sender).Text.IndexOf('.') != -1)
            {
                eKeyPress.Handled = true;
            }
            if (eKeyPress.KeyChar == '.' && ((TextBox)sender).Text == "")
            {
                eKeyPress.Handled = true;
            }
            if (eKeyPress.KeyChar != '.' && eKeyPress.KeyChar != '\b' && ((TextBox)sender).Text == "0")
            {
                eKeyPress.Handled = true;
            }
            if (((TextBox)sender).Text == "-" && eKeyPress.KeyChar == '.')
            {
                eKeyPress.Handled = true;
            }
            if (eKeyPress.KeyChar != '\b' && eKeyPress.KeyChar != '-')
            {
                string input = "";
                try
                {
                    input = textBox.Text + eKeyPress.KeyChar.ToString();
                    if (float.Parse(input) > T_MAX || float.Parse(input) < T_MIN)
                    {
                        eKeyPress.Handled = true;
                    }
                }
                catch
                {
                    eKeyPress.Handled = true;
                }
            }
        }

        /// <summary>
        /// Rebuilds _cansendata from the five MIT fields with the same packing as SendCAN_Click.
        /// Unlike canData_TextChanged, it reports a failed parse. A parse failure leaves the frame
        /// unchanged, because all five parses run before the first byte is written.
        /// </summary>
        private void UpdateData_Click(object sender, EventArgs e)
        {
            try
            {
                ushort pos = this.float_to_uint(float.Parse(this.MIT_pos.Text), P_MIN, P_MAX, 16);
                ushort vel = this.float_to_uint(float.Parse(this.MIT_vel.Text), V_MIN, V_MAX, 12);
                ushort kp = this.float_to_uint(float.Parse(this.MIT_KP.Text), KP_MIN, KP_MAX, 12);
                ushort kd = this.float_to_uint(float.Parse(this.MIT_KD.Text), KD_MIN, KD_MAX, 12);
                ushort tor = this.float_to_uint(float.Parse(this.MIT_tor.Text), T_MIN, T_MAX, 12);
                _cansendata[0] = (Byte)(pos >> 8);
                _cansendata[1] = (Byte)(pos & 0xFF);
                _cansendata[2] = (Byte)(vel >> 4);
                _cansendata[3] = (Byte)(((vel & 0xF) << 4) | (kp >> 8));
                _cansendata[4] = (Byte)(kp & 0xFF);
                _cansendata[5] = (Byte)(kd >> 4);
                _cansendata[6] = (Byte)(((kd & 0xF) << 4) | (tor >> 8));
                _cansendata[7] = (Byte)(tor & 0xFF);
            }
            catch
            {
                MessageBox.Show("数据输入有误，无法进行转换！", "提示");
            }

        }

        /// <summary>
        /// Sends the 4 bytes 'U', 0, 0, 0xAA to CAN ID 7FF through tocan, then raises
        /// _readcanidflag. It doesn't check whether the port is open.
        /// </summary>
        private void button12_Click(object sender, EventArgs e)
        {
            #region Read03 recover
            byte[] cmd = new byte[4] { (Byte)'U', 0x00, 0x00, 0xAA };
            tocan.SendToCanData(serialPort, cmd, "7FF", 1, true);
            _readcanidflag = true;
            #endregion
        }
    }
}
