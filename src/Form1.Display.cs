/*
 * Keeps the form's display in step with the serial link and the drive's parameter record, working
 * from background threads. Three endless polling loops carry most of the work. RegularUpdate
 * drains the receive FIFO every 100 ms and can run repeated automatic downloads. FreamStatistics
 * turns the byte counters into rates and bus load every 500 ms and starts wave and CAN refreshes.
 * DisplayCalibrationWave opens the calibration window once data is ready. A shown value is first
 * stored in a shared field such as _down, nCount_Rx or _labelProcess, then a short-lived thread
 * runs a ThreadProcSafe method that reads the field and hands it to a setter, which re-posts
 * itself to the form's thread when needed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.IO.Ports;
using System.Drawing;
using DM_TOOLS_USART;
using System.Runtime.InteropServices;
using Microsoft.VisualBasic.Devices;
using Microsoft.VisualBasic;

namespace IAP_Download_USART
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Fills the parameter page from _esc_inf_t. Mode 0 shows every field, mode 1 only the
        /// general and protection fields, and mode 2 only the gains; any other mode only refreshes
        /// which panel is visible. Invoke is synchronous, so a caller on another thread gets
        /// control back only after the controls hold the new text.
        /// </summary>
        private void displayALLMPThread(int mode)
        {
            if (CtrMode.InvokeRequired)
            {
                
                // Re-enters this method on the form's thread with the same mode; SetNumCallback
                // carries one int argument.
                SetNumCallback d = new SetNumCallback(displayALLMPThread);
                this.Invoke(d, new object[] { mode });

            }
            else
            {
                if (mode == 0 || mode == 2)
                {
                    // cmode is 1-based while SelectedIndex is 0-based, so cmode 1 selects the
                    // first entry. A cmode of 0 gives -1, which clears the selection, and a value
                    // past the item count makes the assignment throw.
                    CtrMode.SelectedIndex = Convert.ToInt32(_esc_inf_t.cmode) - 1;
                }
                 // Records the mode last read from the drive. writeALLMPThread compares the combo
                 // box against this value to tell whether the user changed the mode. Mode 1
                 // updates it as well, even though it leaves the combo box as it was.
                 cmode_temp = _esc_inf_t.cmode;
                // Leaves exactly one of the four control-mode panels visible. Index 3 and above,
                // and -1 when nothing is selected, fall to the default branch and show ctrlmode4.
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
                switch (mode)
                {
                    case 0:
                       
                        I_BW.Text = _esc_inf_t.I_BW.ToString();
                        KP_ASR.Text = _esc_inf_t.KP_ASR.ToString();
                        KP_APR.Text = _esc_inf_t.KP_APR.ToString();
                        KI_APR.Text = _esc_inf_t.KI_APR.ToString();
                        KI_ASR.Text = _esc_inf_t.KI_ASR.ToString();
                        POLE.Text = _esc_inf_t.POLE.ToString();
                        GearRatio.Text = _esc_inf_t.Gr.ToString();
                        ESC_ID.Text = _esc_inf_t.ESC_ID.ToString();
                        MST_ID.Text = _esc_inf_t.MST_ID.ToString();
                        CANTIMEOUT.Text = _esc_inf_t.TIMEOUT.ToString();
                        UV_Value.Text = _esc_inf_t.UV_Value.ToString();
                        OV_Value.Text = _esc_inf_t.OV_Value.ToString();
                        OT_Value.Text = _esc_inf_t.OT_Value.ToString();
                        OC_Value.Text = _esc_inf_t.OC_Value.ToString();
                        MAX_SPD.Text = _esc_inf_t.MAX_SPD.ToString();
                        ACC_SPEED.Text = _esc_inf_t.ACC.ToString();
                        DEC_SPEED.Text = _esc_inf_t.DEC.ToString();
                        // Rs and Ls are scaled only for display. An Rs of 0.5 becomes "500 mR",
                        // and Ls is multiplied by 1000000 to read in microhenries. Flux is shown
                        // unscaled with its unit appended.
                        MPPhaseResistance.Text = (_esc_inf_t.Rs * 1000).ToString() + " mR";
                        MPPhaseInductance.Text = (_esc_inf_t.Ls * 1000000).ToString() + " uH";
                        MPFluxLinkage.Text = _esc_inf_t.Flux.ToString() + " Wb";
                        PMAX_Value.Text = _esc_inf_t.PMAX.ToString();
                        VMAX_Value.Text = _esc_inf_t.VMAX.ToString();
                        TMAX_Value.Text = _esc_inf_t.TMAX.ToString();
                        // KT_Value is shown here but is never copied back by writeALLMPThread.
                        KT_OUT_Value.Text = _esc_inf_t.KT_Value.ToString();

                        break;
                    // General and protection values only; the gain boxes and the motor-model
                    // labels keep whatever they showed before.
                    case 1:
                        POLE.Text = _esc_inf_t.POLE.ToString();
                        GearRatio.Text = _esc_inf_t.Gr.ToString();
                        ESC_ID.Text = _esc_inf_t.ESC_ID.ToString();
                        MST_ID.Text = _esc_inf_t.MST_ID.ToString();
                        CANTIMEOUT.Text = _esc_inf_t.TIMEOUT.ToString();
                        UV_Value.Text = _esc_inf_t.UV_Value.ToString();
                        OV_Value.Text = _esc_inf_t.OV_Value.ToString();
                        OT_Value.Text = _esc_inf_t.OT_Value.ToString();
                        OC_Value.Text = _esc_inf_t.OC_Value.ToString();
                        MAX_SPD.Text = _esc_inf_t.MAX_SPD.ToString();
                        ACC_SPEED.Text = _esc_inf_t.ACC.ToString();
                        DEC_SPEED.Text = _esc_inf_t.DEC.ToString();
                        break;
                    // Gains only, used when only the control loop values need refreshing.
                    case 2:
                        I_BW.Text = _esc_inf_t.I_BW.ToString();
                        KP_ASR.Text = _esc_inf_t.KP_ASR.ToString();
                        KP_APR.Text = _esc_inf_t.KP_APR.ToString();
                        KI_APR.Text = _esc_inf_t.KI_APR.ToString();
                        KI_ASR.Text = _esc_inf_t.KI_ASR.ToString();

                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// Entry point for a worker thread. It reads the shared _mode field when the thread runs,
        /// so _mode must be set before the thread is started.
        /// </summary>
        private void WriteALLMPThreadProcSafe()
        {
            writeALLMPThread(_mode);
        }
        /// <summary>
        /// Copies the text boxes back into _esc_inf_t. Invoke blocks, so a caller on another thread
        /// regains control only after the record holds whatever was parsed.
        /// </summary>
        private void writeALLMPThread(int mode)
        {
            if (CtrMode.InvokeRequired)
            {
                SetNumCallback d = new SetNumCallback(writeALLMPThread);
                this.Invoke(d, new object[] { mode });

            }
            else
            {

                // Compares the selection, shifted to 1-based, with the mode last read. For
                // example, the drive reported cmode 2 and the user picked index 2: 3 differs from
                // 2, so the notice is shown.
                if (cmode_temp != CtrMode.SelectedIndex + 1)
                {

                    // Updated before the notice, so later writes with the same selection do not
                    // show it again.
                    cmode_temp = (uint)(CtrMode.SelectedIndex + 1);
                    // The notice runs on its own thread, so MessageBox.Show does not hold up the
                    // form's thread or the Invoke caller waiting on it. It tells the user the
                    // drive must be powered again before the new motor mode takes effect.
                    Thread threadDelayFuc = new Thread(
                           () => {
                               MessageBox.Show("电机模式修改之后，需要重新给驱动上电，参数才能生效！", "提示");
                           }
                       );
                    threadDelayFuc.Start();
                }
                // Mode 1 writes only the general and protection fields, and only when none of them
                // is empty, and leaves cmode and the gains alone. Any other mode writes every
                // editable field, including cmode. Parse throws on empty or non-numeric text, and
                // fields assigned before the failing one keep their new values.
                switch (mode)
                {
                    case 1:
                       
                        if(POLE.Text != "" && GearRatio.Text != "" && ESC_ID.Text != "" && MST_ID.Text != "" && CANTIMEOUT.Text != "" &&
                            UV_Value.Text != "" && OV_Value.Text != "" && OT_Value.Text != "" && OC_Value.Text != "" && MAX_SPD.Text != ""
                            && ACC_SPEED.Text != "" && DEC_SPEED.Text != "")
                        {
                            // Integer fields use UInt32.Parse, so a minus sign or a decimal point
                            // in POLE, ESC_ID, MST_ID or CANTIMEOUT throws. The float fields
                            // follow the current culture's decimal separator.
                            _esc_inf_t.POLE = UInt32.Parse(POLE.Text);
                            _esc_inf_t.Gr = float.Parse(GearRatio.Text);
                            _esc_inf_t.ESC_ID = UInt32.Parse(ESC_ID.Text);
                            _esc_inf_t.MST_ID = UInt32.Parse(MST_ID.Text);
                            _esc_inf_t.TIMEOUT = UInt32.Parse(CANTIMEOUT.Text);
                            _esc_inf_t.UV_Value = float.Parse(UV_Value.Text);
                            _esc_inf_t.OV_Value = float.Parse(OV_Value.Text);
                            _esc_inf_t.OT_Value = float.Parse(OT_Value.Text);
                            _esc_inf_t.OC_Value = float.Parse(OC_Value.Text);
                            _esc_inf_t.MAX_SPD = float.Parse(MAX_SPD.Text);
                            _esc_inf_t.ACC = float.Parse(ACC_SPEED.Text);
                            _esc_inf_t.DEC = float.Parse(DEC_SPEED.Text);
                        }
                        break;
                    default:

             
                        // Only this branch stores the selected mode in the record. Mode 1 leaves
                        // _esc_inf_t.cmode unchanged even after cmode_temp has moved.
                        _esc_inf_t.cmode = (uint)(CtrMode.SelectedIndex+ 1);
                        // This branch has no empty-text check, so every box, gains and limits
                        // included, must hold a number.
                        _esc_inf_t.I_BW = float.Parse(I_BW.Text);
                        _esc_inf_t.KP_ASR = float.Parse(KP_ASR.Text);
                        _esc_inf_t.KP_APR = float.Parse(KP_APR.Text);
                        _esc_inf_t.KI_APR = float.Parse(KI_APR.Text);
                        _esc_inf_t.KI_ASR = float.Parse(KI_ASR.Text);
                        _esc_inf_t.POLE = UInt32.Parse(POLE.Text);
                        _esc_inf_t.Gr = float.Parse(GearRatio.Text);
                        _esc_inf_t.ESC_ID = UInt32.Parse(ESC_ID.Text);
                        _esc_inf_t.MST_ID = UInt32.Parse(MST_ID.Text);
                        _esc_inf_t.TIMEOUT = UInt32.Parse(CANTIMEOUT.Text);
                        _esc_inf_t.UV_Value = float.Parse(UV_Value.Text);
                        _esc_inf_t.OV_Value = float.Parse(OV_Value.Text);
                        _esc_inf_t.OT_Value = float.Parse(OT_Value.Text);
                        _esc_inf_t.OC_Value = float.Parse(OC_Value.Text);
                        _esc_inf_t.MAX_SPD = float.Parse(MAX_SPD.Text);
                        _esc_inf_t.ACC = float.Parse(ACC_SPEED.Text);
                        _esc_inf_t.DEC = float.Parse(DEC_SPEED.Text);
                        // PMAX, VMAX and TMAX are written only in this branch, never in mode 1.
                        _esc_inf_t.PMAX = float.Parse(PMAX_Value.Text);
                        _esc_inf_t.VMAX = float.Parse(VMAX_Value.Text);
                        _esc_inf_t.TMAX = float.Parse(TMAX_Value.Text);
                        break;
                }
            }
        }

        /// <summary>
        /// 定时读取串口接收缓冲区中的数据并更新界面
        /// </summary>
        private void RegularUpdate()
        {
            // Runs forever on its own thread, sleeping 100 ms before each pass. _formclosing only
            // pauses the work; the loop itself never ends.
            while (true)
            {
                Thread.Sleep(100);
                if (!_formclosing)
                {
                    if (comOpenFlag)
                    {
                        //串口被关闭
                        if (!serialPort.IsOpen)
                        {
                            // The port has gone away while comOpenFlag still says open, so the
                            // buttons are reset through posted updates. SetbuttonFreshBool clears
                            // comOpenFlag only when its posted call runs on the form's thread, so
                            // passes made before that can take this branch again and start more
                            // threads.
                            try
                            {
                                
                                _buttonFresh = true;
                                buttonFreshThread = new Thread(new ThreadStart(buttonFreshThreadProcSafe));//开启一个线程，用来改变按钮的颜色
                                buttonFreshThread.Start();

                                canSendbuttonFreshThread = new Thread(new ThreadStart(canSendbuttonFreshThreadProcSafe));//开启一个线程，用来改变按钮的颜色
                                canSendbuttonFreshThread.Start();

                                // _LedIndex 2 marks the closed state, so the LED image is set only
                                // once. SetbusRXSpeed later moves the index back to 0 or 1 when
                                // traffic statistics resume.
                                if (_LedIndex != 2)
                                {
                                    _LedIndex = 2;
                                    LED.Image = LedList.Images[0];
                                }
                            }
                            catch (Exception ex)//异常处理
                            {
                                if (_debug)
                                {
                                    MessageBox.Show(ex.Message);
                                    MessageBox.Show("出错啦啦啦！", "RegularUpdate");
                                }
                            }
                            // Skips both the FIFO read and the automatic download on this pass.
                            continue;
                        }
                    
                        //串口被打开
                        try
                        {
                            // A snapshot of the count. Only these bytes are read and cleared, so
                            // bytes that arrive in the meantime stay in the FIFO for the next
                            // pass.
                            int readlength = serialPortRxFIFO.DataCount;
                            if (readlength > 0)
                                {
                                try
                                {
                                    byte[] readBuffer = new Byte[readlength];
                                    // The FIFO instance itself is the lock, so any other code
                                    // touching it must lock the same object. It waits for the
                                    // writer, so the buffer shown is always the bytes read.
                                    if (Monitor.TryEnter(serialPortRxFIFO, Timeout.Infinite))
                                    {
                                        try
                                        {
                                            serialPortRxFIFO.ReadBuffer(readBuffer, 0, readlength);
                                            serialPortRxFIFO.Clear(readlength);
                                        }
                                        finally
                                        {
                                            Monitor.Exit(serialPortRxFIFO);
                                        }
                                    }
                                    // UpdateText receives exactly the number of bytes taken out;
                                    // for example, 37 waiting bytes give a 37-byte array.
                                    UpdateText(readBuffer, readBuffer.Length);

                                }
                                catch (Exception ex)//异常处理
                                {
                                    if (_debug)
                                    {
                                        MessageBox.Show(ex.Message);
                                        MessageBox.Show("出错啦啦啦！", "RegularUpdate");
                                    }
                                    // A failed read also skips the automatic-download step on this
                                    // pass.
                                    continue;
                                }
                            }
                            // On every pass with Automated_download set and no download running,
                            // another download starts, so downloads repeat back to back until the
                            // flag is cleared.
                            if (Automated_download && !_downloadmode)
                            {
                                Thread.Sleep(500);
                                // Called directly on this worker thread with null sender and
                                // arguments, not through the button.
                                buttonDownload_Click(null, null);
                                // The count is raised after the click and shown through its own
                                // thread.
                                downloadcount++;
                                SetAPPVersionThread = new Thread(new ThreadStart(SetAPPVersionTextThreadProcSafe));//开启一个线程，用来显示下载次数
                                SetAPPVersionThread.Start();

                                // The image for the next download is loaded after the click, so
                                // each click sends the image loaded on the previous pass. Even
                                // counts load one fixed file and odd counts the other, so
                                // consecutive downloads alternate between the two.
                                if (downloadcount % 2 == 0)
                                {
                                    FileStream file = new FileStream("E:\\work-new\\3phase\\GM5030-cmmit\\V1.1\\Objects\\GM5030enc-1.0.0.2.bin", FileMode.Open, FileAccess.Read);
                                    long length = file.Length;
                                    totalFileLength = length;
                                    byte[] list = new byte[length];
                                    // The whole file is read in one call into an array sized to
                                    // its length. totalFileLength, readFileStream and
                                    // nCount_FileNumber are then left describing this image.
                                    file.Read(list, 0, (int)length);
                                    file.Close();
                                    readFileStream = list;

                                    long nLen_FC = 2048;

                                    // Number of 2048-byte blocks, rounded up. For example, a
                                    // 5000-byte image gives 3 blocks, the last one partly filled.
                                    nCount_FileNumber = (int)Math.Ceiling((double)length / nLen_FC);
                                }
                                else
                                {

                                    FileStream file = new FileStream("E:\\work-new\\3phase\\GM5030-cmmit\\V1.1\\Objects\\GM5030enc-1.0.0.3.bin", FileMode.Open, FileAccess.Read);
                                    long length = file.Length;
                                    totalFileLength = length;
                                    byte[] list = new byte[length];
                                    file.Read(list, 0, (int)length);
                                    file.Close();
                                    readFileStream = list;

                                    long nLen_FC = 2048;

                                    // Same block count as the even branch; for example, 4096 bytes
                                    // give exactly 2 blocks.
                                    nCount_FileNumber = (int)Math.Ceiling((double)length / nLen_FC);
                                }
                            }
                        }
                        catch (Exception ex)//异常处理
                        {
                            if (_debug)
                            {
                                MessageBox.Show(ex.Message);
                                MessageBox.Show("int readlength = serialPortRxFIFO.DataCount;！", "RegularUpdate");
                            }
                        }
                    }
                }
            }
        }
        //用来显示下载次数的线程
        private void SetAPPVersionTextThreadProcSafe()
        {
            // The text is built from downloadcount as it stands when this thread runs.
            SetAPPVersionText("下载次数：" + downloadcount.ToString());
        }
        //用来在显示下载次数的线程里更改显示的内容
        private void SetAPPVersionText(string text)
        {
            // When called off the form's thread, the setter posts itself with BeginInvoke and
            // returns at once without waiting. The posted call, now on the form's thread, takes
            // the else branch. Each setter below follows the same shape.
            if (APPVersion.InvokeRequired)
            {
                SetTextCallback dbtm = new SetTextCallback(SetAPPVersionText);
                this.BeginInvoke(dbtm, new object[] { text });

            }
            else
            {
                APPVersion.Text = text;
            }
        }
        //用来给串口接收字节计数的线程
        private void Setlabel_RXThreadProcSafe()
        {
            // Reads nCount_Rx when the thread runs, not when it was started, so the label can show
            // a later count.
            Setlabel_RXText(nCount_Rx.ToString());
        }
        //用来在串口接收字节计数的线程里更改显示的内容
        private void Setlabel_RXText(string text)
        {
            if (label_RX.InvokeRequired)
            {
                SetTextCallback dbtm = new SetTextCallback(Setlabel_RXText);
                this.BeginInvoke(dbtm, new object[] { text });

            }
            else
            {
                label_RX.Text = text;
                
            }
        }




        //用来改变串口按钮背景颜色的线程
        private void buttonFreshThreadProcSafe()
        {
            // Passes _buttonFresh, which RegularUpdate sets to true just before starting this
            // thread.
            SetbuttonFreshBool(_buttonFresh);
        }
        //用来在串口按钮背景颜色的线程里更改显示的内容
        private void SetbuttonFreshBool(bool _bool)
        {
            if (buttonFresh.InvokeRequired)
            {
                SetBoolCallback dbtm = new SetBoolCallback(SetbuttonFreshBool);
                this.BeginInvoke(dbtm, new object[] { _bool });

            }
            else
            {
                // Besides enabling buttonFresh, this resets the open button to its closed look and
                // clears comOpenFlag, which ends RegularUpdate's closed-port branch.
                buttonFresh.Enabled = _bool;
                buttonOpenPort.Text = "打开串口";
                comOpenFlag = false;
                buttonOpenPort.BackColor = System.Drawing.SystemColors.Control;
                buttonOpenPort.UseVisualStyleBackColor = true;

            }
        }


        //用来改变CAN发送按钮背景颜色的线程
        private void canSendbuttonFreshThreadProcSafe()
        {
            canSendbuttonFresh();
        }
        //用来在CAN发送按钮背景颜色的线程里更改显示的内容
        private void canSendbuttonFresh()
        {
            // Every control on this form gives the same InvokeRequired answer, so buttonFresh
            // serves as the check for SendCAN.
            if (buttonFresh.InvokeRequired)
            {
                VOIDSetTextCallback dbtm = new VOIDSetTextCallback(canSendbuttonFresh);
                this.BeginInvoke(dbtm, new object[] { });

            }
            else
            {
                // Restores the CAN send button's default text and system colour.
                SendCAN.Text = "发送";
                SendCAN.BackColor = System.Drawing.SystemColors.Control;
                SendCAN.UseVisualStyleBackColor = true;
            }
        }

    

        //用来给串口发送字节计数的线程
        private void Setlabel_TXThreadProcSafe()
        {
            // Reads nCount_Tx when the thread runs.
            Setlabel_TXText(nCount_Tx.ToString());
        }
        //用来在串口发送字节计数的线程里更改显示的内容
        private void Setlabel_TXText(string text)
        {
            if (label_TX.InvokeRequired)
            {
                SetTextCallback dbtm = new SetTextCallback(Setlabel_TXText);
                this.BeginInvoke(dbtm, new object[] { text });

            }
            else
            {
                label_TX.Text = text;
            }
        }

        //用来更改串口下载的速度
        private void SetdownloadThreadProcSafe()
        {
            // Formats the rate with a unit suffix; a _down of 2000 shows as "2000 bps".
            Setdownload(Convert.ToString(_down) + " bps");
        }
        //用来更改显示的内容
        private void Setdownload(string text)
        {
            if (download.InvokeRequired)
            {
                SetTextCallback dbtm = new SetTextCallback(Setdownload);
                this.BeginInvoke(dbtm, new object[] { text });

            }
            else
            {
                download.Text = text;//更改下载速度
            }
        }
        //用来更改串口上传的速度
        private void SetuploadThreadProcSafe()
        {
            // Same formatting for the received-side rate held in _up.
            Setupload(Convert.ToString(_up) + " bps");
        }

        //用来更改显示上传的速度
        private void Setupload(string text)
        {
            if (upload.InvokeRequired)
            {
                SetTextCallback dbtm = new SetTextCallback(Setupload);
                this.BeginInvoke(dbtm, new object[] { text });

            }
            else
            {
                upload.Text = text;//更改显示的内容
            }
        }

        //用来更新进度条的线程
        private void SetprogressBar1ThreadProcSafe()
        {
            // Passes the shared _progressBar1 value as it stands when the thread runs.
            SetprogressBar1(_progressBar1);
        }
        //用来在线程里更改进度条
        private void SetprogressBar1(int num)
        {
            if (progressBar1.InvokeRequired)
            {
                SetNumCallback dbtm = new SetNumCallback(SetprogressBar1);
                this.BeginInvoke(dbtm, new object[] { num });

            }
            else
            {
                // The value must lie between the bar's Minimum and Maximum, or the assignment
                // throws.
                progressBar1.Value = num;//更改进度条
            }
        }

        //用来更新进度文字的线程
        private void SetlabelProcessThreadProcSafe()
        {
            // Passes the shared _labelProcess text as it stands when the thread runs.
            SetlabelProcess(_labelProcess);
        }
        //用来在线程里更改进度文字
        private void SetlabelProcess(string text)
        {
            if (progressBar1.InvokeRequired)
            {
                SetTextCallback dbtm = new SetTextCallback(SetlabelProcess);
                this.BeginInvoke(dbtm, new object[] { text });

            }
            else
            {
                labelProcess.Text = text;
            }
        }



        //用来追加接收框内容的线程
        private void SettextBox_receiveThreadProcSafe()
        {
            // The shared _textBox_receive text is appended to the box, not used to replace it.
            SettextBox_receive(_textBox_receive);
        }
        //用来在线程里追加接收框的内容
        private void SettextBox_receive(string text)
        {
            if (textBox_receive.InvokeRequired)
            {
                SetTextCallback dbtm = new SetTextCallback(SettextBox_receive);
                this.BeginInvoke(dbtm, new object[] { text });

            }
            else
            {
                  textBox_receive.AppendText(text); //追加内容
                
            }
        }
        //用来清理接收框内容的线程
        private void CleartextBox_receiveThreadProcSafe()
        {
            CleartextBox_receive();
        }
        //接收框行数过多时清除一半内容
        private void CleartextBox_receive()
        {
            if (textBox_receive.InvokeRequired)
            {
                VOIDSetTextCallback dbtm = new VOIDSetTextCallback(CleartextBox_receive);
                this.BeginInvoke(dbtm, new object[] {});

            }
            else
            {
                // GetLineFromCharIndex at the end of the text gives the zero-based index of the
                // last line, so trimming starts once the box holds more than about 100001 lines.
                if (textBox_receive.GetLineFromCharIndex(textBox_receive.TextLength) > 100000)
                {

                    //清除一半
                    string[] exchangesLines = textBox_receive.Lines;
                    string[] stringdelete = new string[exchangesLines.Length / 2 + 1];
                    try
                    {
                        // This lock only excludes other code that locks the same text box object.
                        lock (textBox_receive)
                        {
                            Array.Copy(exchangesLines, exchangesLines.Length / 2,
                                       stringdelete, 0, exchangesLines.Length - exchangesLines.Length / 2);
                            textBox_receive.Lines = stringdelete;
                        }
                    }
                    catch (Exception ex)//异常处理
                    {
                        if (_debug)
                        {
                            MessageBox.Show(ex.Message);
                        }
                    }
                }
            }

           
        }

        /// <summary>
        /// These wrappers give each refresh a parameterless ThreadStart entry point.
        /// </summary>
        private void SetbusRXSpeedThreadProcSafe()
        {
            SetbusRXSpeed();
        }
        private void SetRxProgressBarThreadProcSafe()
        {
            SetRxProgressBar(); 
        }
        private void SetbusTXSpeedThreadProcSafe()
        {
            SetbusTXSpeed();
        }
        private void SetTxProgressBarThreadProcSafe()
        {
            SetTxProgressBar();
        }

        /// <summary>
        /// Wave refresh entry points, started by CANWaveUpdateHandle.
        /// </summary>
        private void CANPositionWaveUpdateThreadProcSafe()
        {
            PositionWaveUpdate();
        }
        private void CANVelocityWaveUpdateThreadProcSafe()
        {
            VelocityWaveUpdate();
        }
        private void CANTorqueWaveUpdateThreadProcSafe()
        {
            TorqueWaveUpdate();
        }


        //刷新位置（角度）图
        private void PositionWaveUpdate()
        {
            // The position, velocity and torque plots share x1 and take y1, y2 and y3 in red, blue
            // and green. All three are passed by ref, so the plot methods may change the shared
            // fields.
            if (PositionWave.InvokeRequired)
            {
                VOIDSetTextCallback dbtm = new VOIDSetTextCallback(PositionWaveUpdate);
                this.BeginInvoke(dbtm, new object[] {});

            }
            else
            {
                // With _canwaveclear set, the plot is cleared and reloaded with only the current
                // point at width 2. f_Refresh runs either way.
                if (_canwaveclear) //清屏
                {
                    PositionWave.f_ClearAllPix();
                    PositionWave.f_LoadOnePix(ref x1, ref y1, Color.Red, 2);
                }
                PositionWave.f_Refresh();
            }

           
        }
        //刷新速度图
        private void VelocityWaveUpdate()
        {
            if (VelocityWave.InvokeRequired)
            {
                VOIDSetTextCallback dbtm = new VOIDSetTextCallback(VelocityWaveUpdate);
                this.BeginInvoke(dbtm, new object[] { });

            }
            else
            {
                if (_canwaveclear) //清屏
                {
                    VelocityWave.f_ClearAllPix();
                    VelocityWave.f_LoadOnePix(ref x1, ref y2, Color.Blue, 2);
                }
                VelocityWave.f_Refresh();
            }

            
        }

        //刷新电流图
        private void TorqueWaveUpdate()
        {
            if (TorqueWave.InvokeRequired)
            {
                VOIDSetTextCallback dbtm = new VOIDSetTextCallback(TorqueWaveUpdate);
                this.BeginInvoke(dbtm, new object[] { });

            }
            else
            {
                if (_canwaveclear) //清屏
                {
                    TorqueWave.f_ClearAllPix();
                    TorqueWave.f_LoadOnePix(ref x1, ref y3, Color.Green, 2);
                }
                TorqueWave.f_Refresh();
            }

        }
        private void SetPressBarUpdateThreadProcSafe()
        {
           SetPressBarUpdate();
        }


        private void SetbusRXSpeed()
        {
            if (busRxSpeed.InvokeRequired)
            {
                VOIDSetTextCallback dbtm = new VOIDSetTextCallback(SetbusRXSpeed );
                this.BeginInvoke(dbtm, new object[] { });

            }
            else
            {
                // The percentage is already clamped to at most 100 by FreamStatisticsHandle.
                busRxSpeed.Text = Convert.ToString(_busRXspeed) + "%";//更改总线的总负荷率

                // Toggles the LED on each statistics pass: index 0 shows image 2 and moves to 1,
                // and any other index shows image 1 and moves to 0. The closed-state index 2
                // therefore goes to 0 first.
                if (_LedIndex != 0)
                {
                    LED.Image = LedList.Images[1];//更改led
                    _LedIndex = 0;
                }
                else
                {
                    LED.Image = LedList.Images[2];
                    _LedIndex = 1;
                }
            }
          
        }

        private void SetRxProgressBar()
        {
            if (RxProgressBar.InvokeRequired)
            {
                VOIDSetTextCallback dbtm = new VOIDSetTextCallback(SetRxProgressBar);
                this.BeginInvoke(dbtm, new object[] { });

            }
            else
            {
                // Shares the clamped _busRXspeed with the text label, so the bar never goes above
                // 100.
                RxProgressBar.Value = _busRXspeed;//更改总线的总负荷率给大图标
            }
            
        }
        //TX大图标
        private void SetTxProgressBar()
        {
            if (TxProgressBar.InvokeRequired)
            {
                VOIDSetTextCallback dbtm = new VOIDSetTextCallback(SetTxProgressBar);
                this.BeginInvoke(dbtm, new object[] { });

            }
            else
            {
                TxProgressBar.Value = _busTXspeed;//更改总线的总负荷率给大图标
            }
          

        }


        private void SetbusTXSpeed()
        {
            if (busTxSpeed.InvokeRequired)
            {
                VOIDSetTextCallback dbtm = new VOIDSetTextCallback(SetbusTXSpeed);
                this.BeginInvoke(dbtm, new object[] { });

            }
            else
            {
                busTxSpeed.Text = Convert.ToString(_busTXspeed) + "%";//更改总线的总负荷率
            }
        }

        /// <summary>
        /// Puts all six rate and load displays back to zero; PressBarUpdate starts it when the port
        /// is closed.
        /// </summary>
        private void SetPressBarUpdate ()
        {
            if (busRxSpeed.InvokeRequired)
            {
                VOIDSetTextCallback dbtm = new VOIDSetTextCallback(SetPressBarUpdate);
                this.BeginInvoke(dbtm, new object[] { });

            }
            else
            {
                busTxSpeed.Text = "0%";
                TxProgressBar.Value = 0;

                busRxSpeed.Text = "0%";
                RxProgressBar.Value = 0;

                upload.Text = "0 bps";
                download.Text = "0 bps";
            }



        }

        /// <summary>
        /// Gives other classes in the assembly static access to the receive FIFO that RegularUpdate
        /// drains. The backing field is static, so every Form1 instance shares it.
        /// </summary>
        internal static FIFO SerialPortRxFIFO
        {
            get { return Form1.serialPortRxFIFO; }
            set { Form1.serialPortRxFIFO = value; }
        }


        /// <summary>
        /// 计算并更新传输速度和总线负荷率
        /// </summary>
        private void FreamStatistics()
        {
            // Runs forever, sleeping 500 ms before each pass. FreamStatisticsHandle's doubling of
            // the byte counts assumes this period.
            while (true)
            {
                Thread.Sleep(500);

            if (!_formclosing)
            {
                try
                {
                    if (serialPort.IsOpen && !_formclosing)
                    {
                        FreamStatisticsHandle();

                        CANWaveUpdateHandle();

                        if (_canCtrlFlag == 1)
                        {
                            // While _canCtrlFlag is 1, the frame in _cansendata is sent to
                            // _canslaveid once per pass, so about twice a second.
                            tocan.SendToCanData(serialPort, _cansendata, _canslaveid.ToString(), 500, true);
                        }
                    }
               
                    // While the port stays closed, the counters are synced and the displays zeroed
                    // again on every pass.
                    if (!serialPort.IsOpen)
                    {
                        PressBarUpdate();
                    }

                }
                catch (Exception ex)//异常处理
                {
                    if (_debug)
                    {
                        MessageBox.Show(ex.Message);
                        MessageBox.Show("出错啦啦啦！", "FreamStatistics");
                    }
                }
            }
            }
        }

        private void FreamStatisticsHandle()
        {
            try
            {
                // Byte count over the last pass times com_bit, doubled to make the 500 ms window
                // per second. For example, 100 bytes with com_bit at 10 give 2000.
                _down = (int)((nCount_Tx - lastCount_Tx) * com_bit * 2 );//计算下载速度
                // A rate can never be shown above the configured baud rate.
                if (_down >= com_bps)
                {
                    _down = com_bps;
                }

                _up = (int)(((nCount_Rx - lastCount_Rx) * com_bit * 2 ));//计算上传速度
                if (_up >= com_bps)
                {
                    _up = com_bps;
                }

                // While com_bps is 0, both rates clamp to 0, nothing is shown, no division is made
                // and the last counts are not advanced.
                if (com_bps != 0)
                {
                    SetdownloadThread = new Thread(new ThreadStart(SetdownloadThreadProcSafe));//开启一个线程，用来改变下载速
                    SetdownloadThread.Start();

                    SetuploadThread = new Thread(new ThreadStart(SetuploadThreadProcSafe));//开启一个线程，用来改变上传速度
                    SetuploadThread.Start();
                    //用来更改总线的总负荷率
                    _busRXspeed = (int)(((nCount_Rx - lastCount_Rx) * 200 *com_bit / com_bps ));
                    if (_busRXspeed >= 100)
                    {
                        _busRXspeed = 100;
                    }
                    _busTXspeed = (int)(((nCount_Tx - lastCount_Tx) * 200  * com_bit / com_bps ));
                    if (_busTXspeed >= 100)
                    {
                        _busTXspeed = 100;
                    }


                    // Advanced only after both rates and both loads are computed from the same
                    // deltas.
                    lastCount_Rx = nCount_Rx;
                    lastCount_Tx = nCount_Tx;


                    SetbusRxSpeedThread = new Thread(new ThreadStart(SetbusRXSpeedThreadProcSafe));//开启一个线程，用来显示总线的总负荷率
                    SetbusRxSpeedThread.Start();

                    SetbusTxSpeedThread = new Thread(new ThreadStart(SetbusTXSpeedThreadProcSafe));//开启一个线程，用来显示总线的总负荷率
                    SetbusTxSpeedThread.Start();

                    //用来更改总线的总负荷率给大图标
                    SetRxProgressBarThread = new Thread(new ThreadStart(SetRxProgressBarThreadProcSafe));//开启一个线程，用来显示总线的总负荷率
                    SetRxProgressBarThread.Start();

                    SetTxProgressBarThread = new Thread(new ThreadStart(SetTxProgressBarThreadProcSafe));//开启一个线程，用来显示总线的总负荷率
                    SetTxProgressBarThread.Start();
                }
            }
            catch (Exception ex)//异常处理
            {
                if (_debug)
                {
                    MessageBox.Show(ex.Message);
                    MessageBox.Show("出错啦啦啦！", "FreamStatisticsHandle");
                }
            }
        }

        /// <summary>
        /// 当串口关闭后清除进度条，只在FreamStatistics调用
        /// </summary>
        private void PressBarUpdate()
        {
            try
            {
                // Syncing the counters means the first pass after reopening measures only new
                // traffic.
                lastCount_Tx = nCount_Tx;
                lastCount_Rx = nCount_Rx;
                // A zero com_bps keeps FreamStatisticsHandle from showing rates or dividing until
                // com_bps is non-zero again.
                com_bps = 0;
                com_bit = 0;
                PressBarUpdateThread = new Thread(new ThreadStart(SetPressBarUpdateThreadProcSafe));//开启一个线程，用来清除速度和负荷率显示
                PressBarUpdateThread.Start();
            }
            catch (Exception ex)//异常处理
            {
                if (_debug)
                {
                    MessageBox.Show(ex.Message, "PressBarUpdate");
                    MessageBox.Show("出错啦啦啦！", "PressBarUpdate");
                }
            }
        }

        //CAN小波形更新
        private void CANWaveUpdateHandle()
        {
            // Acts once each time _canwaveupdate is set; the flag is cleared only after all six
            // threads start. If starting one throws, the flag stays set and the next pass tries
            // again.
            if (_canwaveupdate)
            {
                try
                {

                    CANPositionWaveUpdateThread = new Thread(new ThreadStart(CANPositionWaveUpdateThreadProcSafe));//开启一个线程，更新位置波形框的数据
                    CANPositionWaveUpdateThread.Start();

                    CANVelocityWaveUpdateThread = new Thread(new ThreadStart(CANVelocityWaveUpdateThreadProcSafe));//开启一个线程，更新速度波形框的数据
                    CANVelocityWaveUpdateThread.Start();

                    CANTorqueWaveUpdateThread = new Thread(new ThreadStart(CANTorqueWaveUpdateThreadProcSafe));//开启一个线程，更新电流波形框的数据
                    CANTorqueWaveUpdateThread.Start();




                    CANPositionReturnDataUpdateThread = new Thread(new ThreadStart(CANPositionReturnDataUpdateThreadProcSafe));//开启一个线程，更新返回数据框的数据
                    CANPositionReturnDataUpdateThread.Start();

                    CANVelocityReturnDataUpdateThread = new Thread(new ThreadStart(CANVelocityReturnDataUpdateThreadProcSafe));//开启一个线程，更新返回数据框的数据
                    CANVelocityReturnDataUpdateThread.Start();

                    CANTorqueReturnDataUpdateThread = new Thread(new ThreadStart(CANTorqueReturnDataUpdateThreadProcSafe));//开启一个线程，更新返回数据框的数据
                    CANTorqueReturnDataUpdateThread.Start();

                    _canwaveupdate = false;


                }
                catch (Exception ex)//异常处理
                {
                    if (_debug)
                    {
                        MessageBox.Show(ex.Message, "CANWaveUpdateHandle");
                        MessageBox.Show("出错啦啦啦！", "PressBarUpdate");
                    }
                }
            }

        }

        //2023.01.30 上位机下发校准信号后，显示波形图
        private void DisplayCalibrationWave()
        {
            // Polls every 100 ms and acts only while the port is open and neither closing flag is
            // set.
            while (true)
            {
                Thread.Sleep(100);
                if (comOpenFlag)
                {
                    if (_formclosing == false && _closing == false)
                    {
                        if (serialPort.IsOpen)
                        {
                            if (calibrateDataReady == true)
                            {                      
                                // Under Mono a second UI thread can take the X events the form's
                                // thread waits for while it scrolls the receive box, which hangs it,
                                // so the window is built and shown on the form's thread.
                                this.Invoke(new Action(() => {
                                // The window gets the shared array and npp, and its ChangeText
                                // event is wired to change_Text before it is shown.
                                calibration_wave framestructuresub = new calibration_wave (array, npp);
                                framestructuresub.ChangeText += change_Text; //回传校准数据
                                framestructuresub.ShowDialog(); //显示子窗口
                                }));
                                // Invoke blocks until ShowDialog returns, so the flag is cleared
                                // only after the window closes, and no second window opens while
                                // one is showing.
                                calibrateDataReady = false;
                            }
                        }
                    }
                }
                
            }
           
            
        }

        /// <summary>
        /// 选择数据文件
        /// </summary>
        private void buttonOpenData_Click(object sender, EventArgs e)
        {
            // Only the chosen path is stored; nothing in the file is read here.
            OpenFileDialog f = new OpenFileDialog();
            f.Filter = "txt文件|*.txt|所有文件|*.*";
            if (f.ShowDialog() == DialogResult.OK)
            {
                // Opening the file throws when it cannot be read, and datafilePath is then left
                // unchanged. The stored path is the directory, a backslash and the file name.
                FileStream fileCompare = new FileStream(f.FileName, FileMode.Open, FileAccess.Read);
                datafilePath = Path.GetDirectoryName(f.FileName) + "\\" + Path.GetFileName(f.FileName);
                fileCompare.Close();
            }
        }

        /// <summary>
        /// 接收校准窗口回传的校准数据并显示
        /// </summary>
        public void change_Text(float [] _lut, float _eoffset, int _raw_offset, int _ind, int _raw_f, int _raw_b)
        {
            // lut must be at least as long as _lut. Only lut and eoffset are kept; the other
            // arguments are printed and then dropped.
            _lut.CopyTo(lut, 0); //将数据复制进行赋值
            eoffset = _eoffset;
            int i = 0;
            string str = "";
            textBox_receive.Text += "校准数据" + Environment.NewLine + Environment.NewLine;
            // Prints the first CompensationPoints entries of lut, each left-aligned in a
            // 10-character field, so lut must hold at least that many.
            for (i = 0; i < CompensationPoints; i++)
            {
                str += string.Format("{0,-10}", lut[i]) + Environment.NewLine;
            }
            str += "eoffset" + Environment.NewLine + Environment.NewLine;
            str += string.Format("{0,-10}", eoffset) + Environment.NewLine;
            str += "raw_offset" + Environment.NewLine + Environment.NewLine;
            str += string.Format("{0,-10}", _raw_offset) + Environment.NewLine;
            str += "ind" + Environment.NewLine + Environment.NewLine;
            str += string.Format("{0,-10}", _ind) + Environment.NewLine;
            str += "_raw_f" + Environment.NewLine + Environment.NewLine;
            str += string.Format("{0,-10}", _raw_f) + Environment.NewLine;
            str += "_raw_b" + Environment.NewLine + Environment.NewLine;
            str += string.Format("{0,-10}", _raw_b) + Environment.NewLine;
            textBox_receive.Text += str;
            // Raised only after the text has been written; other code reads this flag.
            sendCalibrateDataFlag = true;
        }

        /// <summary>
        /// Returns null when bytes is shorter than the struct. A longer array uses only its first
        /// size bytes; an 8-byte struct taken from a 12-byte array reads bytes 0 to 7. The
        /// unmanaged buffer is freed after PtrToStructure, and the returned object no longer
        /// depends on it.
        /// </summary>
        public static object BytesToStruct(Byte[] bytes, Type type)
        {
            //得到结构体的大小
            int size = Marshal.SizeOf(type);
            //byte数组长度小于结构体的大小
            if (size > bytes.Length)
            {
                //返回空
                return null;
            }
            //分配结构体大小的内存空间
            IntPtr structPtr = Marshal.AllocHGlobal(size);
            //将byte数组拷贝到分配好的内存空间
            Marshal.Copy(bytes, 0, structPtr, size);
            //将内存空间转换为目标结构体
            object obj = Marshal.PtrToStructure(structPtr, type);
            //释放内存空间
            Marshal.FreeHGlobal(structPtr);
            //返回结构体
            return obj;
        }

        /// <summary>
        /// Empty handler; entering the group box does nothing.
        /// </summary>
        private void groupBox2_Enter(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Empty handler; clicking the label does nothing.
        /// </summary>
        private void label15_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Empty handler; text changes in textBox1 are ignored.
        /// </summary>
        private void textBox1_TextChanged(object sender, EventArgs e)
        {

        }
    }
}
