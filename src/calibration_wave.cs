/*
 * Plots sample rows from a string table, derives a 256-entry compensation table from one averaged
 * column, applies it to integer codes to show corrected angles, and hands the table and offsets to
 * a callback when the save button is clicked. The constructor calls draw_original_data and then
 * Cal_calibrate. Cal_calibrate fills lut, E_OFFSET, _PS_OFFSET, raw_offset and ind, and
 * button1_Click reads them later. Each plot is built the same way: fill a pair of float lists,
 * clear the graph, load the first series, add the rest, then refresh. CloseState is a separate
 * read-only holder for a caption and a timeout.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace IAP_Download_USART
{
    public partial class calibration_wave : Form
    {
        private string _filePath;
        public int _npp;
        /// <summary>
        /// Sets the lut length, the moving-average window width and the number of 64-code bins that
        /// a code shifted right by 6 selects.
        /// </summary>
        public const int CompensationPoints = 256;
        /// <summary>
        /// Set by Cal_calibrate and wrapped into [-π, π]; button1_Click passes it out unchanged.
        /// </summary>
        private float E_OFFSET;
        private float _PS_OFFSET;
        string[,] array;
        /// <summary>
        /// Both are written by Cal_calibrate. ind keeps the last lut index that loop wrote, which
        /// is the one for i = 255.
        /// </summary>
        int raw_offset;
        int ind;

        /// <summary>
        /// Plot buffers passed by ref to the graphs. Each is cleared before it is refilled, so
        /// running a draw again does not append.
        /// </summary>
        public List <float> x1 = new List<float>();
        public List <float> y1 = new List<float>();
        public List <float> x2 = new List<float>();
        public List <float> y2 = new List<float>();
        public List<float> x3 = new List<float>();
        public List<float> y3 = new List<float>();
        public List<float> x4 = new List<float>();
        public List<float> y4 = new List<float>();
        public List<float> x5 = new List<float>();
        public List<float> y5 = new List<float>();
        public List<float> x6 = new List<float>();
        public List<float> y6 = new List<float>();
        public List<float> x7 = new List<float>();
        public List<float> y7 = new List<float>();
        public List<float> x8 = new List<float>();
        public List<float> y8 = new List<float>();
        public List<float> x9 = new List<float>();
        public List<float> y9 = new List<float>();

        /// <summary>
        /// Filled only by read_text_data and never cleared, so repeated reads append to them.
        /// </summary>
        public List<float> _x1 = new List<float>();
        public List<float> _y1 = new List<float>();
        public List<float> _x2 = new List<float>();
        public List<float> _y2 = new List<float>();
        public List<float> _x3 = new List<float>();
        public List<float> _y3 = new List<float>();
        /// <summary>
        /// Called by button1_Click with (lut, E_OFFSET, raw_offset, ind, first row's column 3, last
        /// row's column 3). When it is null, clicking does nothing.
        /// </summary>
        Action<float[], float, int, int, int, int> _ChangeText;
        public Action<float[], float, int, int, int, int> ChangeText { get => _ChangeText; internal set => _ChangeText = value; }

        /// <summary>
        /// Compensation values in counts, where 16384 counts make 2π.
        /// </summary>
        float[] lut = new float[CompensationPoints];
        /// <summary>
        /// _arry needs at least 2*256*npp rows and 4 columns. Columns 0–2 must parse as float and
        /// column 3 as int, otherwise construction throws.
        /// </summary>
        public calibration_wave( string[,] _arry, int npp)
        {
            InitializeComponent();
            _npp = npp;
            array = _arry;

            draw_original_data();
            Cal_calibrate();
        }

        private void calibration_wave_Load(object sender, EventArgs e)
        {
            
        }

        //read date form text files
        void read_text_data(string filePath)
        {
            // The array must already be large enough for every line and comma field, or SetValue
            // throws. Each row is stored before its first three columns are parsed back.
            FileStream fileStream = File.Open(filePath, FileMode.Open);
            List<string> lines = new List<string>();
            using (StreamReader sr = new StreamReader(fileStream))
            {
                while (!sr.EndOfStream)
                {
                    lines.Add(sr.ReadLine());
                }
            }
            int line = 0;
            lines.ForEach(t =>
            {
                int row = 0;
                t.Split(',').ToList().ForEach(p =>
                {
                    array.SetValue(p, line, row);
                    row++;
                });
   
                _x1.Add(line);
                _y1.Add(float.Parse(array[line, 0]) * 57.3f);
                _x2.Add(line);
                _y2.Add(float.Parse(array[line, 1]) * 57.3f);
                _x3.Add(line);
                _y3.Add(float.Parse(array[line, 2]) * 57.3f);
                zGraph1.f_Refresh();
                line++;
            });
            fileStream.Close();
        }


        //draw original data
        void draw_original_data()
        {
            // Covers both halves of the table: npp = 4 gives 2*256*4 = 2048 rows.
            int _originalPoints = CompensationPoints*_npp*2;
            x1.Clear();
            y1.Clear();
            x2.Clear();
            y2.Clear();
            x3.Clear();
            y3.Clear();
            for (int i = 0; i < _originalPoints; i++)
            {
                x1.Add(i);
                // Multiplying by 57.3 approximates 180/π, converting radians to degrees.
                y1.Add(float.Parse(array[i, 0]) * 57.3f);
                x2.Add(i);
                y2.Add(float.Parse(array[i, 1]) * 57.3f);
                x3.Add(i);
                y3.Add(float.Parse(array[i, 2]) * 57.3f);
            }
            zGraph1.f_ClearAllPix();
            zGraph1.f_reXY();
            zGraph1.f_LoadOnePix(ref x1, ref y1, Color.Red, 2);
            zGraph1.f_AddPix(ref x2, ref y2, Color.Green, 2);
            zGraph1.f_AddPix(ref x3, ref y3, Color.Blue, 2);
            zGraph1.f_Refresh();

        }

        //draw compensated data
        void Cal_calibrate()
        {
            int _halfPoints = CompensationPoints * _npp;
            int _postCalCnt =  CompensationPoints * _npp;
            const float PI = (float)Math.PI;
            int _originalLines = _npp * CompensationPoints;
            float[] PSAvg = new float[_originalLines];
            int DistBackAuto = CompensationPoints;
            float[] PSMovingAvgAuto = new float[_originalLines];
            float Bias = 0;
            float PSBias = 0;
            // Pairs row j with its mirror row 2N−j−1, where N = _originalLines. With N = 512, row
            // 0 pairs with 1023 and row 511 with 512. PSBias accumulates the mean of the pairs.
            for (int j = 0; j < _originalLines; j++) //Cal ES&PS 
            {
                PSAvg[j] = 0.5f * (float.Parse(array[j, 2]) + float.Parse(array[2 * _originalLines - j - 1, 2]));
                PSBias = PSBias + PSAvg[j] / _originalLines; // Cal PS Bias
            }

            // C# % keeps the dividend's sign, so the result lies in (−2π, 2π). The two checks
            // below fold E_OFFSET into [−π, π]. _PS_OFFSET is not folded and may be negative.
            E_OFFSET = (PSBias * _npp % (2 * PI));
            _PS_OFFSET = PSBias % (2 * PI);
            if (E_OFFSET < -PI)
            {
                E_OFFSET = E_OFFSET + 2 * PI;
            }
            if (E_OFFSET > PI)
            {
                E_OFFSET = E_OFFSET - 2 * PI;
            }


            for (int j = 0; j < _originalLines; j++)//Cal moving PS
            {
                // The window covers PSAvg[j−128 .. j+127] with circular wrap. With N = 512 and j =
                // 0, indices −128..−1 become 384..511. A single wrap is enough because N ≥ 256
                // whenever npp ≥ 1.
                for (int k = 0; k < DistBackAuto; k++)
                {
                    int point = (0 - DistBackAuto) / 2 + k + j;
                    if (point < 0)
                    {
                        point = point + _originalLines;
                    }
                    else if (point > _originalLines - 1)
                    {
                        point = point - _originalLines;
                    }
                    PSMovingAvgAuto[j] = PSMovingAvgAuto[j] + PSAvg[point] / DistBackAuto; 
                }   
                // Bias is the mean of the moving average; it is subtracted from every lut entry
                // below.
                Bias = Bias + PSMovingAvgAuto[j] / _originalLines; // Cal PS Bias
            }

            x5.Clear();
            y5.Clear();
            x6.Clear();
            y6.Clear();
            float Max = PSAvg.Max();
            float Min = PSAvg.Min();
            // With Max = 0.5 and Min = 0.1, PSRealBias = 0.2 − 0.1 = 0.1. It is added to every
            // plotted point only when all PSAvg values are positive.
            float PSRealBias= (Max - Min) / 2 - Min;
            zGraph2.f_ClearAllPix();
            zGraph2.f_reXY();
            for (int i = 0; i < _postCalCnt; i++)
            {
                if (Min > 0)
                {
                    x5.Add(i);
                    y5.Add((PSAvg[i] + PSRealBias) * 57.3f);
                    x6.Add(i);
                    y6.Add((PSMovingAvgAuto[i] + PSRealBias) * 57.3f);
                }
                else
                {
                    x5.Add(i);
                    y5.Add(PSAvg[i] * 57.3f);
                    x6.Add(i);
                    y6.Add(PSMovingAvgAuto[i] * 57.3f);
                }

               
            }
            zGraph2.f_LoadOnePix(ref x5, ref y5, Color.Red, 2);
            zGraph2.f_AddPix(ref x6, ref y6, Color.Blue, 2);
            zGraph2.f_Refresh();

            // Integer mean of column 3 in the first and the last row.
            raw_offset = (int.Parse(array[0, 3]) + int.Parse(array[2 * _originalLines - 1, 3])) / 2;
            for (int i = 0; i < CompensationPoints; i++)
            {
                // raw_offset >> 6 picks a 64-code bin, and entry i is stored at that bin + i
                // modulo 256. Example: raw_offset 16000 gives bin 250, so i = 10 lands at 260 −
                // 256 = 4. ind stays within 0..255 only while raw_offset is in 0..16383.
                ind = (raw_offset >> 6) + i;
                if (ind > 255)
                    ind = ind - CompensationPoints;
                // Samples the moving average every npp rows and removes Bias. It then converts
                // radians to counts at 16384 per 2π.
                lut[ind] = (float)((PSMovingAvgAuto[i * _npp] - Bias) * 16384 / (2 * PI));
            }

            x4.Clear();
            y4.Clear();
            zGraph3.f_ClearAllPix();
            zGraph3.f_reXY();
            for (int i = 0; i < CompensationPoints; i++)
            {
                x4.Add(i);
                y4.Add(lut[i]);
            }
            zGraph3.f_LoadOnePix(ref x4, ref y4, Color.Red, 2, System.Drawing.Drawing2D.LineJoin.Round, System.Drawing.Drawing2D.LineCap.NoAnchor, ZhengJuyin.UI.ZGraph.DrawStyle.dot);
            zGraph3.f_Refresh();
            #region 最后用os=os+os 形式画完    Compensated  

            //Cal post Cal Angle 
            int[] raw = new int[_halfPoints];
            byte pre = 0;
            byte cur = 0;
            float[] CalOutPut = new float[_halfPoints];
            float[] ComPart = new float[_halfPoints];
            float[] PostCalAngle = new float[_halfPoints];
            float[] RawAngle = new float[_halfPoints];
            for (int i = 0; i < _halfPoints; i++)
            {
                raw[i] = int.Parse(array[i, 3]);

                // The byte cast keeps the low 8 bits, so pre is the bin modulo 256, and cur wraps
                // from 255 to 0.
                pre = (byte)(raw[i] >> 6);
                cur = (byte)((pre + 1) % CompensationPoints);
                float pLut = lut[pre];
                float nLut = lut[cur];
                int E_Code = (int)(raw[i] / 64f);/* 曲线中每个点 */

                // Linear interpolation between neighbouring entries. For raw = 1000: 1000/64 =
                // 15.625, so the result is lut[15] + 0.625*(lut[16] − lut[15]).
                ComPart[i] = pLut + (nLut - pLut) * (raw[i] / 64f - E_Code);//y=kx + b;
                CalOutPut[i] = raw[i] + ComPart[i];
                // 0.010986328125*2 equals 360/16384, so counts become degrees on the same scale as
                // lut. _PS_OFFSET is added in degrees.
                PostCalAngle[i] = (float)(CalOutPut[i] * 0.010986328125 * 2 + _PS_OFFSET * 180d / PI);
                RawAngle[i] = (float)(float.Parse(array[i, 1]) * 57.3) + _PS_OFFSET * 180f / PI;

                // Each angle gets one correction of ±360, so values more than a full turn out of
                // range stay out of range.
                if (PostCalAngle[i] < 0)
                {
                    PostCalAngle[i] = PostCalAngle[i] + 360;
                }
                if (PostCalAngle[i] > 360)
                {
                    PostCalAngle[i] = PostCalAngle[i] - 360;
                }
                if (RawAngle[i] > 360)
                    RawAngle[i] = RawAngle[i] - 360;
                if (RawAngle[i] < 0)
                    RawAngle[i] = RawAngle[i] + 360;
            }

            x7.Clear();
            y7.Clear();
            x8.Clear();
            y8.Clear();
            x9.Clear();
            y9.Clear();
            // Only the first half of the table is plotted, because _originalLines equals
            // _halfPoints.
            for (int i = 0; i < _originalLines; i++)
            {
                x7.Add(i);
                y7.Add(PostCalAngle[i]);
                x8.Add(i);
                y8.Add(RawAngle[i]);
                x9.Add(i);
                y9.Add(float.Parse(array[i, 0])*57.3f);
            }

            zGraph4.f_ClearAllPix();
            zGraph4.f_reXY();
            zGraph4.f_LoadOnePix(ref x7, ref y7, Color.Red, 2);
            zGraph4.f_AddPix(ref x8, ref y8, Color.Yellow, 2);
            zGraph4.f_AddPix(ref x9, ref y9, Color.Green, 2);
            zGraph4.f_Refresh();
            #endregion

        }
        /// <summary>
        /// 修改大小时自动调整位置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void calibration_wave_SizeChanged(object sender, EventArgs e)
        {
            // Tiles the four graphs into quadrants, each half the form's width and half its height
            // less 20. This replaces the Designer positions on every resize.
            int re_X= Width / 2;
            int re_Y = Height / 2 - 20;
            ////设置4个图形控件的宽度和高度
            zGraph1.Width = re_X;
            zGraph1.Height = re_Y;
                          
            zGraph2.Width = re_X;
            zGraph2.Height = re_Y;
                             
            zGraph3.Width= re_X;
            zGraph3.Height = re_Y;
                             
            zGraph4.Width = re_X;
            zGraph4.Height = re_Y;

            zGraph1.Location = new Point(0,0);
            zGraph3.Location = new Point(re_X, 0);
            zGraph2.Location = new Point(0, re_Y);
            zGraph4.Location = new Point(re_X, re_Y);
        }

        /// <summary>
        /// 保存文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button1_Click(object sender, EventArgs e)
        {

            if (_ChangeText != null)
            {
                // The last argument reads row 2*256*_npp − 1, the same last row used for
                // raw_offset.
                _ChangeText(lut, E_OFFSET, raw_offset, ind, int.Parse(array[0, 3]), int.Parse(array[2 * _npp * CompensationPoints - 1, 3]));
            }

        }

        /// <summary>
        /// 保存绘图结果
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void saveCalData_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The default name carries a yyyyMMddHHmm timestamp. The chosen file is opened for
            // append, created if absent, and closed without anything written.
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "(*.txt)|*.txt|(*.*)|*.*";
            saveFileDialog.FileName = "文件" + DateTime.Now.ToString("yyyyMMddHHmm") + ".txt";
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                StreamWriter swlog = new StreamWriter(saveFileDialog.FileName, true);
                swlog.Close();
            }
        }
    }
    /// <summary>
    /// Caption and timeout are set only through the constructor and are read-only afterwards.
    /// </summary>
    public class CloseState
    {
        #region Private Fields

        private int _Timeout;
        private string _Caption;
        #endregion
        #region Properties
        /// <summary>
        /// Gets the timeout.
        /// </summary>
        /// <value>The timeout.</value>
        public int Timeout {
            get { return _Timeout; }
        }
        /// <summary>
        /// Gets the caption.
        /// </summary>
        /// <value>The caption.</value>
        public string Caption {
            get { return _Caption; }
        }

        #endregion
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="CloseState"/> class.
        /// </summary>
        /// <param name="caption">The caption.</param>
        /// <param name="timeout">timeout.</param>
        public CloseState(string caption, int timeout)
        {
            _Timeout = timeout;
            _Caption = caption;
        }
        #endregion 
    }
}
