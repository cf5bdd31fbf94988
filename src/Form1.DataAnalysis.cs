/*
 * Two endless polling loops that run off the UI thread turn incoming device data into form state.
 * CanDataAnalysis takes 16-byte CAN frames from canRxFIFO. It decodes matching feedback frames
 * into _pos, _vel and _tor, appends them to the y1, y2 and y3 series, and takes new master and
 * slave IDs from announcement frames. DataAnalysis either consumes calibration frames from
 * calibrationFIFO while _calibrateFlag is set, or runs one request/reply exchange on serialPort
 * chosen by flags that other code sets and this code clears. _calibrateFlag decides which loop
 * reads, because CanDataAnalysis idles while it is true. Form controls are only touched through
 * small methods that re-post themselves with BeginInvoke, each started on a new short-lived
 * thread.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.IO.Ports;
using ZhengJuyin.UI;
using dmactool;
using System.Drawing.Drawing2D;

namespace IAP_Download_USART
{
    public partial class Form1 : Form
    {     
        /// <summary>
        /// Loops without end. Each pass sleeps 1 ms, then drains every whole 16-byte frame in
        /// canRxFIFO, while the form is not closing, the port is open and no calibration run is
        /// active.
        /// </summary>
        public void CanDataAnalysis()
        {
            // Only an initial value; the value is replaced by each decoded frame before it is
            // read.
            CAN_Fream canFream = new CAN_Fream();
            // Reused for every frame. Its size matches the fixed 16 bytes taken from the FIFO for
            // each frame.
            byte[] canBuf = new byte[16];
            while (true)
            {
                Thread.Sleep(1);//这里使用Thread.Sleep(1)等待一段时间，保证在关闭串口时能够等待数据接收一阶段完成
                if (_formclosing == true) continue;         
                if (!serialPort.IsOpen) continue;
                // During a calibration run this loop leaves canRxFIFO untouched, so any bytes in
                // it wait until _calibrateFlag is cleared.
                if (_calibrateFlag == true) continue;
                // A trailing partial frame (fewer than 16 bytes) stays in the FIFO until more
                // bytes arrive. The port check stops draining as soon as the port closes.
                while (canRxFIFO.DataEnd >= 16 && serialPort.IsOpen)
                {
                    try
                    {
                        // Copying and discarding the same 16 bytes inside one lock means no other
                        // code that locks canRxFIFO can change it between the two steps.
                        lock (canRxFIFO)
                        {
                            canRxFIFO.ReadBuffer(canBuf, 0, 16);
                            canRxFIFO.Clear(16);
                        }
                        // The struct is rebuilt from the raw 16 bytes. The fields used below are
                        // CANID, canDataLen, canData and CMD.
                        canFream = (CAN_Fream)BytesToStruct(canBuf, typeof(CAN_Fream));
                        #region 电机反馈帧解码
                        // A feedback frame must come from _canmasterid, carry exactly 6 data
                        // bytes, and name _canslaveid in its first data byte. Both IDs can be
                        // replaced at run time by the announcement branch below.
                        if (canFream.CANID == _canmasterid && canFream.canDataLen == 6 && canFream.canData[0] == _canslaveid)
                        {
                            ushort position, velocity, torque;
                            // Position is a 16-bit big-endian value in data bytes 1 and 2. For
                            // example, 0x80 and 0x00 give 0x8000 = 32768.
                            position = (ushort)((canFream.canData[1] << 8) | canFream.canData[2]);
                            // Velocity is 12 bits: all of byte 3 and the high nibble of byte 4.
                            // For example, bytes 0x12 and 0x34 give (0x12 << 4) | 0x3 = 0x123.
                            velocity = (ushort)((canFream.canData[3] << 4) | ((canFream.canData[4] & 0xF0) >> 4));
                            // Torque is the other 12 bits: the low nibble of byte 4 followed by
                            // byte 5. For example, 0x34 and 0x56 give 0x456. Velocity and torque
                            // therefore share byte 4.
                            torque = (ushort)(((canFream.canData[4] & 0xF) << 8) | canFream.canData[5]);
                            // Each raw field is passed with its own limits and its bit width (16,
                            // 12, 12), so the width must match the decoding above.
                            _pos = uint_to_float(position, P_MIN, P_MAX, 16);
                            _vel = uint_to_float(velocity, V_MIN, V_MAX, 12);
                            _tor = uint_to_float(torque, T_MIN, T_MAX, 12);
                            // Once CANWAVEPOINTNUM points have been collected, each series acts as
                            // a fixed-length sliding window. The newest value is appended and the
                            // oldest removed, and x1 no longer grows.
                            if (canWave_X > CANWAVEPOINTNUM - 1)
                            {
                                // Each series has its own lock, so the window length never changes
                                // while another holder of that lock sees it.
                                lock (y1)
                                {
                                    y1.Add(_pos);
                                    y1.RemoveAt(0);
                                }
                                lock (y2)
                                {
                                    y2.Add(_vel);
                                    y2.RemoveAt(0);
                                }
                                lock (y3)
                                {
                                    y3.Add(_tor);
                                    y3.RemoveAt(0);
                                }                    
                                // Both flags are left set for code elsewhere to act on; this loop
                                // never clears them.
                                _canwaveclear = true;
                                _canwaveupdate = true;
                            }
                            else
                            {
                                // In the fill phase the x value is the running index 0, 1, 2 … up
                                // to CANWAVEPOINTNUM - 1. The three series then hold one point per
                                // x value.
                                x1.Add(canWave_X);
                                y1.Add(_pos);
                                y2.Add(_vel);
                                y3.Add(_tor);
                                canWave_X++;
                                _canwaveupdate = true;
                            }             
                        }
                        #endregion
                        else if (canFream.CANID == 0x7FF && canFream.canDataLen == 4 && canFream.canData[0] == 0x55 && canFream.canData[3] == 0xAA)
                        {
                            // An announcement frame (ID 0x7FF, 4 data bytes, bracketed by 0x55 and
                            // 0xAA) sets the IDs used to match feedback frames. Data byte 2
                            // becomes the master ID and data byte 1 the slave ID.
                            _canmasterid = canFream.canData[2];
                            _canslaveid = canFream.canData[1];
                            // A fresh thread is started for each announcement; its only job is to
                            // call CANIDUpdate, which hands the work to the UI thread.
                            CANIDUpdateThread = new Thread(new ThreadStart(CANIDUpdateThreadProcSafe));//更新电机CAN-ID
                            CANIDUpdateThread.Start();//更新电机CAN-ID
                        }
                        #region Can报文解析(debug模式)
                        // This part runs for every frame, whether or not it was a feedback or
                        // announcement frame.
                        string str_id = Convert.ToInt32(canFream.CANID).ToString("X");//转换为十六进制
                        // Only the low nibble of canDataLen is the length, and bit 0x80 marks a
                        // remote frame. For example, 0x86 is a remote frame with length 6.
                        string str_LEN = Convert.ToString(canFream.canDataLen & 0x0F);//数据长度
                        string type_str;
                        if ((canFream.canDataLen & 0x80) == 0x80) type_str = "远程帧";
                        else type_str = "数据帧";
                        string cmd;
                        // The returned text is compared with literal strings. A match on the
                        // heartbeat text, or baud-rate text that lacks the success word, skips to
                        // the next frame in the inner loop.
                        cmd = tocan.ParsingCommand(canFream.CMD);
                        if (cmd == "心跳数据") continue;
                        if (cmd.Contains("波特率") && (!cmd.Contains("成功"))) continue;
                        string str_data;
                        if (type_str != "远程帧")
                        {                     
                            // Remote frames carry no data, so only data frames are turned into hex
                            // text. For example, bytes 01 A2 become "01 A2".
                            str_data = BitConverter.ToString(canFream.canData, 0, canFream.canDataLen & 0x0F).Replace('-', ' ');
                        }
                        #endregion
                    }
                    catch (Exception ex)
                    {

                    }
                }
            }
        }
        /// <summary>
        /// Thread entry point; it only forwards, so the work and the UI-thread hand-off live in
        /// CANIDUpdate.
        /// </summary>
        private void CANIDUpdateThreadProcSafe()
        {
            CANIDUpdate();
        }
        private void CANIDUpdate()
        {
            // Position's InvokeRequired is the test here. When the call comes from a worker
            // thread, the method re-posts itself; the posted call runs on the UI thread and takes
            // the else branch. BeginInvoke does not wait, so the worker thread ends at once.
            if (Position.InvokeRequired)
            {
                VOIDSetTextCallback VOIDSetText = new VOIDSetTextCallback(CANIDUpdate);
                this.BeginInvoke(VOIDSetText, new object[] { });
            }
            else
            {
                // The fields are read when the posted call runs, so if a second announcement
                // arrives first, only the newer IDs are shown.
                MasterID.Text = _canmasterid.ToString();
                SlaveID.Text = _canslaveid.ToString();
            }
        }
        /// <summary>
        /// This and the next two wrappers follow the same thread-entry pattern, each forwarding to
        /// one of the Position, Velocity or Torque update methods.
        /// </summary>
        private void CANPositionReturnDataUpdateThreadProcSafe()
        {
            PositionDataUpdate();
        }
        private void CANVelocityReturnDataUpdateThreadProcSafe()
        {
            VelocityDataUpdate();
        }
        private void CANTorqueReturnDataUpdateThreadProcSafe()
        {
            TorqueDataUpdate();
        }
        private void PositionDataUpdate()
        {
            // Same self-re-posting pattern as CANIDUpdate, tested on the Position control itself.
            if (Position.InvokeRequired)
            {
                VOIDSetTextCallback VOIDSetText = new VOIDSetTextCallback(PositionDataUpdate);
                this.BeginInvoke(VOIDSetText, new object[] { });
            }
            else
            {
                // Shows the _pos value current at the moment the UI thread runs this, not the
                // value at the moment of posting.
                Position.Text = "Position: " + _pos.ToString() + " rad";
            }
        }
        private void VelocityDataUpdate()
        {
            // Same hand-off pattern, tested on the Velocity control.
            if (Velocity.InvokeRequired)
            {
                VOIDSetTextCallback VOIDSetText = new VOIDSetTextCallback(VelocityDataUpdate);
                this.BeginInvoke(VOIDSetText, new object[] { });
            }
            else
            {
                // _vel is read when the posted call runs, so a newer feedback frame may already
                // have replaced it.
                Velocity.Text = "Velocity: " + _vel.ToString() + " r/s";
            }
        }
        private void TorqueDataUpdate()
        {
            // Same hand-off pattern, tested on the Torque control.
            if (Torque.InvokeRequired)
            {
                VOIDSetTextCallback VOIDSetText = new VOIDSetTextCallback(TorqueDataUpdate);
                this.BeginInvoke(VOIDSetText, new object[] { });
            }
            else
            {
                // _tor is read on the UI thread at run time, like the position and velocity
                // labels.
                Torque.Text = "Torque: " + _tor.ToString() + " N-m";
            }
        }
        /// <summary>
        /// Loops without end, polling every 10 ms. In calibration mode it consumes frames from
        /// calibrationFIFO. Otherwise it runs at most one serial request/reply exchange per pass,
        /// chosen by flags in a fixed order, because each branch ends the pass with continue.
        /// </summary>
        public void DataAnalysis()
        {
            // The frame length is the marshalled size of calibtation_Fream, so the FIFO is read in
            // steps of exactly one struct.
            int freamSize = Marshal.SizeOf(new calibtation_Fream());
            byte[] usartFreamBuf = new byte[freamSize];
            // Replaced by each decoded frame before use.
            calibtation_Fream usartFream= new calibtation_Fream();

            while (true)
            {
                // Together with the inner loops, this sleep sets the polling rate: up to 10 ms may
                // pass before newly arrived data is looked at.
                Thread.Sleep(10);
                if (_formclosing == true) continue;
                if (!serialPort.IsOpen) continue;
                #region 校准工具
                // Calibration mode: frames must arrive with counters 0, 1, 2 … matching
                // calibrate_count. The run ends after CompensationPoints * npp * 2 frames, or at
                // the first mismatch.
                if (_calibrateFlag == true)
                {
                    try
                    {
                        // Every whole frame already buffered is handled in one pass. A partial
                        // frame waits for the next pass.
                        while (calibrationFIFO.DataEnd >= freamSize && serialPort.IsOpen)
                        {
                            try
                            {
                                #region 使用互斥锁从FIFO中读取校准数据(MCU->PC)
                                // Waits for the lock: a frame parsed without reading it would be
                                // the previous one again, and its counter ends the run as failed.
                                if (Monitor.TryEnter(calibrationFIFO, Timeout.Infinite) == true)
                                {
                                    try
                                    {
                                        // The frame is copied out, then removed from the FIFO,
                                        // both under the same lock.
                                        calibrationFIFO.ReadBuffer(usartFreamBuf, 0, freamSize);
                                        calibrationFIFO.Clear(freamSize);
                                    }
                                    finally
                                    {
                                        Monitor.Exit(calibrationFIFO);
                                    }
                                }
                                #endregion

                                // Converts the raw bytes into the frame struct; its cnt, refer,
                                // real, err and raw fields are used below.
                                usartFream = (calibtation_Fream)BytesToStruct(usartFreamBuf, typeof(calibtation_Fream));
                                // The counter in the frame must equal the next expected index. For
                                // example, expecting 5 and receiving 6 goes to the else branch,
                                // which ends the run.
                                if (calibrate_count == usartFream.cnt)
                                {
                                    #region 将数据写入二维数组中并保存
                                    string refer_l = usartFream.refer.ToString();
                                    string real_l = usartFream.real.ToString();
                                    string err_l = usartFream.err.ToString();
                                    string raw_l = usartFream.raw.ToString();
                                    string count_l = calibrate_count.ToString();
                                    // Row calibrate_count holds the frame's values as text:
                                    // columns 0–4 are refer, real, err, raw and the index itself.
                                    array.SetValue(refer_l, calibrate_count, 0);//将校准数据存入二维数组
                                    array.SetValue(real_l, calibrate_count, 1);//将校准数据存入二维数组
                                    array.SetValue(err_l, calibrate_count, 2);//将校准数据存入二维数组
                                    array.SetValue(raw_l, calibrate_count, 3);//将校准数据存入二维数组
                                    array.SetValue(count_l, calibrate_count, 4);//将校准数据存入二维数组
                                    // The three pairs get the index as x and refer, real and err
                                    // as y, one point per frame.
                                    _x1.Add(calibrate_count);
                                    _y1.Add(usartFream.refer);
                                    _x2.Add(calibrate_count);
                                    _y2.Add(usartFream.real);
                                    _x3.Add(calibrate_count);
                                    _y3.Add(usartFream.err);
                                    //显示出来
                                    string s = string.Empty;
                                    // Builds one text line with left-aligned columns padded to 10,
                                    // 10, 10, 8 and 8 characters, separated by two spaces.
                                    s = String.Format("{0,-10}", refer_l) + "  " +
                                        String.Format("{0,-10}", real_l) + "  " +
                                        String.Format("{0,-10}", err_l) + "  " +
                                        String.Format("{0,-8}", raw_l) + "  " +
                                        String.Format("{0,-8}", count_l) + Environment.NewLine;
                                    // The lock is tried for at most 10 ms. If it is not obtained,
                                    // the text line is not written, but the point is still kept in
                                    // the array and series above.
                                    if (Monitor.TryEnter(serialPortRxFIFO, 10) == true)
                                    {
                                        try
                                        {
                                            serialPortRxFIFO.WriteBuffer(Encoding.UTF8.GetBytes(s), 0, s.Length);
                                        }
                                        finally
                                        {
                                            Monitor.Exit(serialPortRxFIFO);
                                        }
                                    }          
                                    #endregion
                                    #region 每100个数据刷新一次界面显示
                                    // Fires at counts 1, 101, 201 …, so the graph is redrawn about
                                    // once per 100 points, each time on a new thread.
                                    if(calibrate_count % 100 == 1)
                                    {
                                        UpdatezGraph1WaveThread = new Thread(new ThreadStart(updatezGraph1WaveThreadProcSafe));
                                        UpdatezGraph1WaveThread.Start();
                                    }
                                    #endregion
                                    // The counter is increased before the end test. For example,
                                    // with CompensationPoints = 128 and npp = 7 the target is
                                    // 1792, so the run ends after the frame with counter 1791.
                                    calibrate_count++;
                                    if (calibrate_count != CompensationPoints * npp * 2)
                                    {
                                        // More points are still expected, so the inner loop goes
                                        // on to the next buffered frame.
                                        continue;
                                    }
                                    // A final redraw shows the last points, which the every-100
                                    // refresh may have missed.
                                    UpdatezGraph1WaveThread = new Thread(new ThreadStart(updatezGraph1WaveThreadProcSafe));
                                    UpdatezGraph1WaveThread.Start();
                                    // Clearing the flag ends calibration mode, letting
                                    // CanDataAnalysis resume. The counter is reset for the next
                                    // run, and calibrateDataReady is left set for other code.
                                    _calibrateFlag = false;
                                    calibrate_count = 0;
                                    calibrateDataReady = true;
                                    if (Monitor.TryEnter(calibrationFIFO, Timeout.Infinite) == true)
                                    {
                                        try
                                        {
                                            // Any bytes left after the last expected frame are
                                            // dropped, so they cannot be mistaken for the start of
                                            // the next run.
                                            calibrationFIFO.Clear(calibrationFIFO.DataEnd);
                                        }
                                        finally
                                        {
                                            Monitor.Exit(calibrationFIFO);
                                        }
                                    }
                                    // Leaves the frame loop; the next outer pass finds
                                    // _calibrateFlag false and takes the other branch.
                                    break;
                                }
                                else
                                {
                                    // Counter mismatch: the run is abandoned. Everything still
                                    // buffered is discarded, so the next run starts with an empty
                                    // FIFO.
                                    _calibrateFlag = false;
                                    try
                                    {
                                        if (Monitor.TryEnter(calibrationFIFO, Timeout.Infinite) == true)
                                        {
                                            try
                                            {
                                                calibrationFIFO.Clear(calibrationFIFO.DataEnd);
                                            }
                                            finally
                                            {
                                                Monitor.Exit(calibrationFIFO);
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        if (_debug == true)
                                        {
                                            MessageBox.Show(ex.Message, "DataAnalysis");
                                            MessageBox.Show("DataAnalysis->lock (calibrationFIFO)！", "DataAnalysis");
                                        }
                                    }
                                    // MessageBox.Show blocks this worker thread until the box is
                                    // closed, so no further polling happens meanwhile.
                                    MessageBox.Show("数据传输失败！", "提示");
                                }
                            }
                            catch (Exception ex)
                            {
                                if (_debug == true)
                                {
                                    MessageBox.Show(ex.Message, "DataAnalysis");
                                    MessageBox.Show("出错啦啦啦！", "DataAnalysis");
                                }
                            }
                            // Yields the rest of the time slice between frames.
                            Thread.Sleep(0);
                        }
                    }
                    catch (Exception ex)
                    {
                        if (_debug == true)
                        {
                            MessageBox.Show(ex.Message, "DataAnalysis");
                            MessageBox.Show("出错啦啦啦！", "DataAnalysis");
                        }
                        // Returns to the 10 ms outer poll.
                        continue;
                    }
                    #endregion
                }
                else
                {
                    // This request takes priority over the motor-parameter exchanges:
                    // SendCalibrateData runs first, and the flag is cleared only after it returns.
                    if (sendCalibrateDataFlag == true)
                    {
                        Thread.Sleep(1);
                        SendCalibrateData();
                        sendCalibrateDataFlag = false;
                    }
                    else
                    {
                        #region 电机参数读取
                        // Each exchange below follows the same pattern. It sends byte 0x1B and
                        // then "s" with pauses so the device can take each one, discards whatever
                        // is buffered, sends a 3-byte request and polls BytesToRead with a bounded
                        // wait. Every exit path clears its flags so the request is not repeated.
                        if (_sendMPFlag == true)//接收电机参数
                        {
                            try
                            {

                                byte[] txbuf = new byte[2];
                                txbuf[0] = 0x1B;//进入调试模式
                                serialPort.Write(txbuf, 0, 1);
                                Thread.Sleep(20);
                                serialPort.Write("s");//发送命令给单片机,进入电机调试模式
                                Thread.Sleep(20);
                                // The array is sized to the bytes already waiting (plus slack) and
                                // then thrown away. This way, stale input cannot be read as the
                                // start of the reply.
                                byte[] init = new byte[serialPort.BytesToRead + 1024];
                                serialPort.Read(init, 0, serialPort.BytesToRead);
                                byte[] txbuff = new byte[3];
                                // Request 0x55 0x65 0xAA. The reply checked below starts with
                                // 0x65, the same value as the request's second byte.
                                txbuff[0] = 0x55;
                                txbuff[1] = 0x65;
                                txbuff[2] = 0xAA;
                                Thread.Sleep(10);
                                // The port may have been closed during the pauses above; the flag
                                // is cleared so the request is not retried.
                                if (!serialPort.IsOpen)
                                {
                                    MessageBox.Show("请先打开串口！");
                                    _sendMPFlag = false;
                                    continue;
                                }
                                serialPort.Write(txbuff, 0, 3);
                                int num = 0;
                                // Reply = one header byte followed by the marshalled
                                // MotorParameter bytes.
                                int size = Marshal.SizeOf(new MotorParameter()) + 1;
                                // Waits up to 15 × 10 ms, about 150 ms, for the whole reply before
                                // giving up.
                                while (serialPort.BytesToRead < size)
                                {
                                    Thread.Sleep(10);
                                    num++;
                                    if (num >= 15)
                                    {
                                        MessageBox.Show("设备超时响应！", "提示");
                                        _sendMPFlag = false;
                                        // Jumps to the shared flag reset at JumpOut1.
                                        goto JumpOut1;
                                    }

                                }
                                byte[] buf = new byte[size];
                                serialPort.Read(buf, 0, size);
                                // Only a reply whose first byte is 0x65 is decoded; any other
                                // first byte is reported as a receive error.
                                if (buf[0] == 0x65)
                                {
                                    byte[] buff = new byte[size - 1];
                                    Array.Copy(buf, 1, buff, 0, size - 1);
                                    // The header byte is stripped, so the struct is built from
                                    // exactly its marshalled size.
                                    _mp_t = (MotorParameter)BytesToStruct(buff, typeof(MotorParameter));
                                    // Display is handed to a new thread, which posts
                                    // displayMPThread to the UI thread.
                                    DisplayMPThread = new Thread(new ThreadStart(displayMPThreadProcSafe));
                                    DisplayMPThread.Start();
                                }
                                else
                                {
                                    MessageBox.Show("数据接收错误！", "提示");
                                }
                                JumpOut1:
                                _sendMPFlag = false;//复位电机参数读取标志
                                continue;
                            }
                            catch (Exception ex)
                            {
                                _sendMPFlag = false;
                                if (_debug == true)
                                {
                                    MessageBox.Show(ex.Message);
                                    MessageBox.Show("出错啦啦啦！", "_sendMPFlag");
                                }
                                continue;
                            }
                        } 
                        // Same exchange as the read above, but the request ends in 0x55 instead of
                        // 0xAA. It also allows a much longer wait, up to 255 × 100 ms, about 25.5
                        // s.
                        if (_MPreCalculateFlag == true)//重新计算电机参数
                        {
                            try
                            {
                                byte[] txbuff = new byte[2];
                                txbuff[0] = 0x1B;//发送命令给单片机使其终止执行原来的命令
                                serialPort.Write(txbuff, 0, 1);
                                Thread.Sleep(20);
                                serialPort.Write("s");//发送命令给单片机,进入电机调试模式
                                Thread.Sleep(20);
                                byte[] init = new byte[serialPort.BytesToRead + 1024];
                                serialPort.Read(init, 0, serialPort.BytesToRead);

                                byte[] buff = new byte[3];
                                buff[0] = 0x55;
                                buff[1] = 0x65;
                                buff[2] = 0x55;
                                Thread.Sleep(10);
                                if (!serialPort.IsOpen)
                                {
                                    _MPreCalculateFlag = false;
                                    MessageBox.Show("请先打开串口！");
                                    continue;
                                }
                                serialPort.Write(buff, 0, 3);
                                int num = 0;
                                int size = Marshal.SizeOf(new MotorParameter()) + 1;
                                // The reply has the same layout as the parameter read: a 0x65
                                // header followed by MotorParameter.
                                while (serialPort.BytesToRead < size)
                                {
                                    Thread.Sleep(100);
                                    num++;
                                    if (num >= 255)
                                    {
                                        _MPreCalculateFlag = false;
                                        MessageBox.Show("设备超时响应！", "提示");
                                        goto JumpOut2;
                                    }

                                }
                                byte[] rxbuf = new byte[size];
                                serialPort.Read(rxbuf, 0, size);
                                if (rxbuf[0] == 0x65)
                                {
                                    byte[] rxbuff = new byte[size - 1];
                                    Array.Copy(rxbuf, 1, rxbuff, 0, size - 1);
                                    // The result overwrites _mp_t, the same field the plain read
                                    // fills, so both show through displayMPThread.
                                    _mp_t = (MotorParameter)BytesToStruct(rxbuff, typeof(MotorParameter));
                                    DisplayMPThread = new Thread(new ThreadStart(displayMPThreadProcSafe));
                                    DisplayMPThread.Start();
                                }
                                else
                                {
                                    MessageBox.Show("数据接收错误！", "提示");
                                }
                                JumpOut2:
                                _MPreCalculateFlag = false;
                                continue;
                            }
                            catch (Exception ex)
                            {
                                _MPreCalculateFlag = false;
                                if (_debug == true)
                                {
                                    MessageBox.Show(ex.Message);
                                    MessageBox.Show("出错啦啦啦！", "PressBarUpdate");
                                }
                                continue;
                            }
                        }
                        // Reads the full ESC_INF block. Request 0x55 0x67 0xAA; the reply is a
                        // 0x67 header, the struct bytes and a trailing 0xAA. _ReadMPFlag and
                        // _ReadTuneMPFlag only pick the display mode and are cleared with this
                        // flag.
                        if (_ReadAllMPFlag == true)//读取电机参数
                        {
                            try
                            {

                                byte[] txbuf = new byte[2];
                                txbuf[0] = 0x1B;//进入调试模式
                                serialPort.Write(txbuf, 0, 1);
                                Thread.Sleep(20);
                                serialPort.Write("s");//发送命令给单片机,进入电机调试模式
                                Thread.Sleep(20);
                                byte[] init = new byte[serialPort.BytesToRead + 1024];
                                serialPort.Read(init, 0, serialPort.BytesToRead);
                                byte[] txbuff = new byte[3];
                                txbuff[0] = 0x55;
                                txbuff[1] = 0x67;
                                txbuff[2] = 0xAA;
                                Thread.Sleep(10);
                                if (!serialPort.IsOpen)
                                {
                                    _ReadAllMPFlag = false;
                                    if (_ReadTuneMPFlag == true)
                                    {
                                        _ReadTuneMPFlag = false;
                                    }
                                    if (_ReadMPFlag == true)
                                    {
                                        _ReadMPFlag = false;
                                    }
                                    // Messages here are shown from their own threads, so this
                                    // polling loop keeps running while a box is open.
                                    Thread msgThread1 = new Thread(() => 
                                    { 
                                        MessageBox.Show("请先打开串口！"); 
                                    }); 
                                    msgThread1.Start();
                                    continue;
                                }
                                serialPort.Write(txbuff, 0, 3);
                                int num = 0;
                                // Two bytes more than the struct: the header and the trailing
                                // marker. For example, a 40-byte ESC_INF gives a 42-byte reply.
                                int size = Marshal.SizeOf(new ESC_INF()) + 1 + 1;
                                // Waits up to 15 × 10 ms, about 150 ms.
                                while (serialPort.BytesToRead < size)
                                {
                                    Thread.Sleep(10);
                                    num++;
                                    if (num >= 15)
                                    {
                                        _ReadAllMPFlag = false;
                                        if (_ReadTuneMPFlag == true)
                                        {
                                            _ReadTuneMPFlag = false;
                                        }
                                        if (_ReadMPFlag == true)
                                        {
                                            _ReadMPFlag = false;
                                        }
                                        Thread msgThread1 = new Thread(() =>
                                        {
                                            MessageBox.Show("设备超时响应！", "提示");
                                        });
                                        msgThread1.Start();
                                        num = 511;
                                        goto JumpOut3;
                                    }

                                }
                                byte[] buf = new byte[size];
                                serialPort.Read(buf, 0, size);
                                // Both the header and the last byte must match before decoding.
                                if (buf[0] == 0x67 && buf[size -1] == 0xAA)
                                {
                                    byte[] buff = new byte[size - 1];
                                    // The copy keeps everything after the header, so the trailing
                                    // 0xAA is included. For example, a 42-byte reply gives 41
                                    // bytes.
                                    Array.Copy(buf, 1, buff, 0, size - 1);
                                    _esc_inf_t = (ESC_INF)BytesToStruct(buff, typeof(ESC_INF));
                                    // _mode is 1 when _ReadMPFlag is set, otherwise 2 when
                                    // _ReadTuneMPFlag is set, otherwise 0. _ReadMPFlag wins when
                                    // both are set. The display thread reads _mode later.
                                    _mode = 0;
                                    if (_ReadMPFlag == true)
                                    {
                                        _mode = 1;
                                    }
                                    else if (_ReadTuneMPFlag == true)
                                    {
                                        _mode = 2;
                                    }
                                    DisplayALLMPThread = new Thread(new ThreadStart(displayALLMPThreadProcSafe));
                                    DisplayALLMPThread.Start();
                                }
                                else
                                {
                                    _ReadAllMPFlag = false;
                                    if (_ReadTuneMPFlag == true)
                                    {
                                        _ReadTuneMPFlag = false;
                                    }
                                    if (_ReadMPFlag == true)
                                    {
                                        _ReadMPFlag = false;
                                    }
                                    Thread msgThread2 = new Thread(() => 
                                    { 
                                        MessageBox.Show("数据接收错误！", "提示"); 
                                    });
                                    msgThread2.Start();
                                }
                            JumpOut3:
                                _ReadAllMPFlag = false;//复位读取电机参数游标
                                if (_ReadTuneMPFlag == true)
                                {
                                    _ReadTuneMPFlag = false;//复位读取电机调节参数标志
                                }
                                if (_ReadMPFlag == true)
                                {
                                    _ReadMPFlag = false;//复位读取ESC参数标志
                                }
                                continue;
                            }
                            catch (Exception ex)
                            {
                                _ReadAllMPFlag = false;
                                if (_ReadTuneMPFlag == true)
                                {
                                    _ReadTuneMPFlag = false;
                                }
                                if (_ReadMPFlag == true)
                                {
                                    _ReadMPFlag = false;
                                }
                                // In debug mode the error is shown twice: once on a separate
                                // thread, and once on this thread, which blocks here until closed.
                                if (_debug == true)
                                {
                                    Thread msgThread = new Thread(() =>
                                    {
                                        MessageBox.Show(ex.Message, "_ReadAllMPFlag");
                                    }); 
                                    msgThread.Start();
                                    MessageBox.Show(ex.Message);
                                }
                                continue;
                            }
                        }
                        // Writes _esc_inf_t to the device. The third request byte is 0x55, or 0x5A
                        // when _WriteMPFlag is set, and the device is expected to return 0x55 0x67
                        // and that same byte. _mode (1 with _WriteMPFlag, else 0) is set before
                        // WriteALLMPThread starts.
                        if (_WriteAllMPFlag == true)//写入电机参数
                        {
                            try
                            {
                                _mode = 0;
                                if (_WriteMPFlag == true)
                                {
                                    _mode = 1;
                                }
                                WriteALLMPThread = new Thread(new ThreadStart(WriteALLMPThreadProcSafe));
                                WriteALLMPThread.Start();
                                byte[] txbuff1 = new byte[2];
                                txbuff1[0] = 0x1B;//发送命令给单片机使其终止执行原来的命令
                                serialPort.Write(txbuff1, 0, 1);
                                // Pauses here are 400 ms each, longer than the 20 ms used by the
                                // other exchanges.
                                Thread.Sleep(400);
                                serialPort.Write("s");//发送命令给单片机,进入电机调试模式
                                Thread.Sleep(400);
                                byte[] init = new byte[serialPort.BytesToRead + 1024];
                                serialPort.Read(init, 0, serialPort.BytesToRead);

                                // Packet = 3-byte header + marshalled ESC_INF. For example, a
                                // 40-byte struct gives a 43-byte packet.
                                byte[] txbuf = new byte[3 + Marshal.SizeOf(new ESC_INF())];
                                txbuf[0] = 0x55;
                                txbuf[1] = 0x67;
                                txbuf[2] = 0x55;
                                if (_WriteMPFlag == true)
                                {
                                    txbuf[2] = 0x5A;
                                }
                                int rawsize = Marshal.SizeOf(_esc_inf_t);
                                // The struct is marshalled to unmanaged memory, then copied into
                                // txbuf from offset 3, so it follows the header directly.
                                IntPtr buffptr = Marshal.AllocHGlobal(rawsize);
                                Marshal.StructureToPtr(_esc_inf_t, buffptr, false);
                                Marshal.Copy(buffptr, txbuf, 3, rawsize);
                                Marshal.FreeHGlobal(buffptr);

                                Thread.Sleep(10);
                                if (!serialPort.IsOpen)
                                {
                                    _WriteAllMPFlag = false;
                                    if (_WriteMPFlag == true)
                                    {
                                        _WriteMPFlag = false;
                                    }
                                    Thread msgThread1 = new Thread(() => 
                                    { 
                                        MessageBox.Show("请先打开串口！","提示"); 
                                    }); 
                                    msgThread1.Start();
                                    continue;
                                }
                                serialPort.Write(txbuf, 0, 3 + Marshal.SizeOf(new ESC_INF()));
                                int num = 0;
                                int size = 3;
                                // Only a 3-byte acknowledgement is awaited, up to 15 × 10 ms.
                                while (serialPort.BytesToRead < 3)
                                {
                                    Thread.Sleep(10);
                                    num++;
                                    if (num >= 15)
                                    {
                                        _WriteAllMPFlag = false;
                                        if (_WriteMPFlag == true)
                                        {
                                            _WriteMPFlag = false;
                                        }
                                        Thread msgThread1 = new Thread(() => 
                                        { 
                                            MessageBox.Show("设备超时响应！","提示"); 
                                        }); 
                                        msgThread1.Start();
                                        goto JumpOut4;
                                    }
                                }
                                byte[] buf = new byte[size];
                                serialPort.Read(buf, 0, size);

                                // The third byte must equal the one that was sent (0x5A or 0x55)
                                // for success to be shown. When the first two bytes differ, no
                                // message is shown and only the flags are reset.
                                if (buf[0] == 0x55 && buf[1] == 0x67)
                                {
                                    if (_WriteMPFlag == true)
                                    {
                                        if (buf[2] == 0x5A)
                                        {
                                            Thread msgThread = new Thread(() => 
                                            { 
                                                MessageBox.Show("参数写入成功！", "提示"); 
                                            });
                                            msgThread.Start();
                                        }
                                        else
                                        {
                                            Thread msgThread = new Thread(() => 
                                            { 
                                                MessageBox.Show("数据接收错误！", "提示"); 
                                            });
                                            msgThread.Start();
                                        }
                                    }
                                    else if (buf[2] == 0x55)
                                    {
                                        Thread msgThread = new Thread(() => 
                                        { 
                                            MessageBox.Show("参数写入成功！", "提示"); 
                                        });
                                        msgThread.Start();
                                    }
                                    else
                                    {
                                        Thread msgThread = new Thread(() => 
                                        { 
                                            MessageBox.Show("数据接收错误！", "提示"); 
                                        });
                                        msgThread.Start();
                                    }
                                }
                            JumpOut4:
                                _WriteAllMPFlag = false;
                                if (_WriteMPFlag == true)
                                {
                                    _WriteMPFlag = false;
                                }
                                continue;
                            }
                            catch (Exception ex)
                            {
                                _WriteAllMPFlag = false;
                                _WriteMPFlag = false;
                                if (_debug == true)
                                {
                                    Thread msgThread = new Thread(() => 
                                    { 
                                        MessageBox.Show(ex.Message, "提示"); 
                                    });
                                    msgThread.Start();
                                }
                                continue;
                            }
                        }
                        // Writes the tuning parameters. Same packet layout as the full write, with
                        // third byte 0x51; _mode is set to 2 before WriteALLMPThread starts.
                        // Success needs the exact echo 0x55 0x67 0x51.
                        if (_WriteTuneMPFlag == true)//写入调试参数
                        {
                            try
                            {
                                _mode = 2;
                                WriteALLMPThread = new Thread(new ThreadStart(WriteALLMPThreadProcSafe));
                                WriteALLMPThread.Start();
                                byte[] txbuff1 = new byte[2];
                                txbuff1[0] = 0x1B;//发送命令给单片机使其终止执行原来的命令
                                serialPort.Write(txbuff1, 0, 1);
                                Thread.Sleep(20);
                                serialPort.Write("s");//发送命令给单片机,进入电机调试模式
                                Thread.Sleep(20);
                                byte[] init = new byte[serialPort.BytesToRead + 1024];
                                serialPort.Read(init, 0, serialPort.BytesToRead);

                                // Same 3 + sizeof(ESC_INF) layout; the struct bytes start at
                                // offset 3.
                                byte[] txbuf = new byte[3 + Marshal.SizeOf(new ESC_INF())];
                                txbuf[0] = 0x55;
                                txbuf[1] = 0x67;
                                txbuf[2] = 0x51;
                                int rawsize = Marshal.SizeOf(_esc_inf_t);
                                IntPtr buffptr = Marshal.AllocHGlobal(rawsize);
                                Marshal.StructureToPtr(_esc_inf_t, buffptr, false);
                                Marshal.Copy(buffptr, txbuf, 3, rawsize);
                                Marshal.FreeHGlobal(buffptr);

                                Thread.Sleep(10);
                                if (!serialPort.IsOpen)
                                {
                                    _WriteTuneMPFlag = false;
                                    Thread msgThread1 = new Thread(() =>
                                    {
                                        MessageBox.Show("请先打开串口！", "提示");
                                    });
                                    msgThread1.Start();
                                    continue;
                                }
                                serialPort.Write(txbuf, 0, 3 + Marshal.SizeOf(new ESC_INF()));
                                int num = 0;
                                int size = 3;
                                // Waits up to 15 × 10 ms for the 3-byte acknowledgement.
                                while (serialPort.BytesToRead < 3)
                                {
                                    Thread.Sleep(10);
                                    num++;
                                    if (num >= 15)
                                    {
                                        _WriteTuneMPFlag = false;
                                        Thread msgThread1 = new Thread(() =>
                                        {
                                            MessageBox.Show("设备超时响应！", "提示");
                                        });
                                        msgThread1.Start();
                                        num = 511;
                                        goto JumpOut5;
                                    }
                                }
                                byte[] buf = new byte[size];
                                serialPort.Read(buf, 0, size);

                                // All three bytes must match, and any other reply is reported as a
                                // failed write. The branch then falls out to the next outer pass,
                                // like the others.
                                if (buf[0] == 0x55 && buf[1] == 0x67 && buf[2] == 0x51)
                                {
                                    Thread msgThread = new Thread(() =>
                                    {
                                        MessageBox.Show("参数写入成功！", "提示");
                                    });
                                    msgThread.Start();
                                }
                                else
                                {
                                    Thread msgThread = new Thread(() =>
                                    {
                                        MessageBox.Show("参数写入失败！", "提示");
                                    });
                                    msgThread.Start();
                                }
                            JumpOut5:
                                _WriteTuneMPFlag = false;
                            }
                            catch (Exception ex)
                            {
                                _WriteTuneMPFlag = false;
                                if (_debug == true)
                                {
                                    Thread msgThread = new Thread(() =>
                                    {
                                        MessageBox.Show(ex.Message, "提示");
                                    });
                                    msgThread.Start();
                                }
                            }
                        }
                        #endregion
                    }
                }
            }
        }
        /// <summary>
        /// Thread entry point that only forwards to the UI-thread hand-off.
        /// </summary>
        private void updatezGraph1WaveThreadProcSafe()
        {
            updatezGraph1WaveThread();
        }
        private void updatezGraph1WaveThread()
        {
            // Same self-re-posting pattern: off the UI thread it posts itself and returns at once;
            // on the UI thread it calls f_Refresh.
            if (zGraph1.InvokeRequired)
            {
                VOIDSetTextCallback VOIDSetText = new VOIDSetTextCallback(updatezGraph1WaveThread);
                this.BeginInvoke(VOIDSetText, new object[] { });
            }
            else
            {
                zGraph1.f_Refresh();
            }   
        }
        private void displayMPThreadProcSafe()
        {
            displayMPThread();
        }
        /// <summary>
        /// Posts itself to the UI thread when needed, then shows _mp_t as it is at that moment.
        /// </summary>
        private void displayMPThread()
        {
            if (MPPhaseResistance.InvokeRequired)
            {
                VOIDSetTextCallback VOIDSetText = new VOIDSetTextCallback(displayMPThread);
                this.BeginInvoke(VOIDSetText, new object[] { });
            }
            else
            {
                // Values are scaled for display: Rs × 1000 with "mR", Ls × 1,000,000 with "uH",
                // and Flux unscaled. For example, an Rs of 0.5 shows "500 mR".
                MPPhaseResistance.Text = (_mp_t.Rs * 1000).ToString()+ " mR";
                MPPhaseInductance.Text = (_mp_t.Ls * 1000000).ToString() + " uH" ;
                MPFluxLinkage.Text = (_mp_t.Flux).ToString() + " Wb";
            }
        }
        /// <summary>
        /// _mode is read when this thread runs, so it reflects whatever the read or write branch
        /// set most recently.
        /// </summary>
        private void displayALLMPThreadProcSafe()
        {
            displayALLMPThread(_mode);
        }
    }
}
