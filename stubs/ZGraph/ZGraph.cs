// ZGraph.cs - a small stand-in for the outside chart control ZhengJuyin.UI.ZGraph, which
// cannot be obtained. It is written only from how this project's code calls it (the
// f_ methods and the m_ properties the designers set) and draws line/dot curves from
// List<float> pairs, scaled to fit all data.

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;

namespace ZhengJuyin.UI
{
    public class ZGraph : UserControl
    {
        public enum DrawStyle
        {
            line,
            dot
        }

        private class Curve
        {
            public List<float> X;
            public List<float> Y;
            public Color Color;
            public int Width;
            public LineJoin Join;
            public LineCap Cap;
            public DrawStyle Style;
        }

        // Only touched on the UI thread; the x/y lists inside grow from other threads.
        private readonly List<Curve> _curves = new List<Curve>();

        public Color m_backColorH { get; set; } = Color.FromArgb(200, 200, 200);
        public Color m_backColorL { get; set; } = Color.FromArgb(255, 255, 255);
        public Color m_BigXYBackColor { get; set; } = Color.FromArgb(255, 255, 255);
        public Color m_BigXYButtonBackColor { get; set; } = Color.FromArgb(200, 255, 255, 255);
        public Color m_BigXYButtonForeColor { get; set; } = Color.FromArgb(0, 0, 0);
        public Color m_ControlButtonBackColor { get; set; } = Color.FromArgb(0, 0, 0);
        public Color m_ControlButtonForeColorH { get; set; } = Color.FromArgb(100, 100, 100);
        public Color m_ControlButtonForeColorL { get; set; } = Color.FromArgb(250, 250, 250);
        public Color m_ControlItemBackColor { get; set; } = Color.FromArgb(0, 0, 0);
        public Color m_coordinateLineColor { get; set; } = Color.FromArgb(0, 0, 0);
        public Color m_coordinateStringColor { get; set; } = Color.FromArgb(0, 0, 0);
        public Color m_coordinateStringTitleColor { get; set; } = Color.FromArgb(0, 0, 0);
        public Color m_DirectionBackColor { get; set; } = Color.FromArgb(32, 32, 32);
        public Color m_DirectionForeColor { get; set; } = Color.FromArgb(255, 255, 255);
        public float m_fXBeginSYS { get; set; } = 0F;
        public float m_fXEndSYS { get; set; } = 0.1F;
        public float m_fYBeginSYS { get; set; } = 0F;
        public float m_fYEndSYS { get; set; } = 0.1F;
        public Color m_GraphBackColor { get; set; } = Color.FromArgb(0, 0, 0);
        public Color m_iLineShowColor { get; set; } = Color.FromArgb(255, 255, 255);
        public int m_iLineShowColorAlpha { get; set; } = 100;
        public string m_SySnameX { get; set; } = "X";
        public string m_SySnameY { get; set; } = "Y";
        public string m_SyStitle { get; set; } = "";
        public Color m_titleBorderColor { get; set; } = Color.FromArgb(250, 250, 250);
        public Color m_titleColor { get; set; } = Color.FromArgb(0, 0, 0);
        public float m_titlePosition { get; set; } = 0.4F;
        public int m_titleSize { get; set; } = 14;

        public ZGraph()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
        }

        public void f_ClearAllPix()
        {
            _curves.Clear();
            Invalidate();
        }

        // The stand-in always fits the axes to the data, so there is nothing to reset.
        public void f_reXY()
        {
            Invalidate();
        }

        public void f_LoadOnePix(ref List<float> x, ref List<float> y, Color color, int width)
        {
            f_LoadOnePix(ref x, ref y, color, width, LineJoin.Round, LineCap.Flat, DrawStyle.line);
        }

        public void f_LoadOnePix(ref List<float> x, ref List<float> y, Color color, int width,
            LineJoin lineJoin, LineCap lineCap, DrawStyle drawStyle)
        {
            _curves.Clear();
            AddCurve(x, y, color, width, lineJoin, lineCap, drawStyle);
        }

        public void f_AddPix(ref List<float> x, ref List<float> y, Color color, int width)
        {
            AddCurve(x, y, color, width, LineJoin.Round, LineCap.Flat, DrawStyle.line);
        }

        public void f_Refresh()
        {
            Invalidate();
        }

        private void AddCurve(List<float> x, List<float> y, Color color, int width,
            LineJoin lineJoin, LineCap lineCap, DrawStyle drawStyle)
        {
            _curves.Add(new Curve
            {
                X = x, Y = y, Color = color, Width = Math.Max(1, width),
                Join = lineJoin, Cap = lineCap, Style = drawStyle
            });
            Invalidate();
        }

        private static float[] Snapshot(List<float> list)
        {
            if (list == null)
            {
                return new float[0];
            }
            lock (list)
            {
                return list.ToArray();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            try
            {
                DrawGraph(e.Graphics);
            }
            catch (Exception)
            {
                // A paint error must never take the program down; the next paint tries again.
            }
        }

        private void DrawGraph(Graphics g)
        {
            // Snapshot every curve and find the data range over all of them.
            Curve[] curves = _curves.ToArray();
            var points = new List<PointF[]>();
            float minX = float.MaxValue, maxX = float.MinValue, minY = float.MaxValue, maxY = float.MinValue;
            foreach (Curve c in curves)
            {
                float[] xs = Snapshot(c.X);
                float[] ys = Snapshot(c.Y);
                int n = Math.Min(xs.Length, ys.Length);
                var pts = new List<PointF>(n);
                for (int i = 0; i < n; i++)
                {
                    if (float.IsNaN(xs[i]) || float.IsInfinity(xs[i]) || float.IsNaN(ys[i]) || float.IsInfinity(ys[i]))
                    {
                        continue;
                    }
                    pts.Add(new PointF(xs[i], ys[i]));
                    minX = Math.Min(minX, xs[i]);
                    maxX = Math.Max(maxX, xs[i]);
                    minY = Math.Min(minY, ys[i]);
                    maxY = Math.Max(maxY, ys[i]);
                }
                points.Add(pts.ToArray());
            }
            if (minX > maxX)
            {
                minX = 0; maxX = 1; minY = 0; maxY = 1;
            }
            if (maxX - minX < 1e-6f)
            {
                minX -= 1; maxX += 1;
            }
            if (maxY - minY < 1e-6f)
            {
                minY -= 1; maxY += 1;
            }

            // Layout: title on top, Y name above the plot, X name below it, tick labels at the edges.
            Font font = Font;
            using (var titleFont = new Font(font.FontFamily, Math.Max(6, m_titleSize), FontStyle.Bold))
            using (var textBrush = new SolidBrush(m_coordinateStringColor))
            using (var titleBrush = new SolidBrush(m_titleColor))
            using (var axisPen = new Pen(m_coordinateLineColor))
            using (var backBrush = new SolidBrush(m_GraphBackColor))
            {
                float lineH = font.GetHeight(g);
                float titleH = titleFont.GetHeight(g);
                string yMinText = Format(minY), yMaxText = Format(maxY);
                float labelW = Math.Max(g.MeasureString(yMinText, font).Width, g.MeasureString(yMaxText, font).Width);
                float left = Math.Max(30, labelW + 8);
                float top = 4 + titleH + lineH + 4;
                float right = ClientSize.Width - 15;
                float bottom = ClientSize.Height - 2 * lineH - 8;
                if (right - left < 10 || bottom - top < 10)
                {
                    return;
                }
                var plot = new RectangleF(left, top, right - left, bottom - top);

                g.DrawString(m_SyStitle ?? "", titleFont, titleBrush, ClientSize.Width * m_titlePosition, 4);
                g.DrawString(m_SySnameY ?? "", font, textBrush, left, top - lineH - 2);
                SizeF xName = g.MeasureString(m_SySnameX ?? "", font);
                g.DrawString(m_SySnameX ?? "", font, textBrush, left + (plot.Width - xName.Width) / 2, bottom + lineH + 4);

                g.FillRectangle(backBrush, plot);
                g.DrawRectangle(axisPen, plot.X, plot.Y, plot.Width, plot.Height);
                g.DrawString(yMaxText, font, textBrush, left - g.MeasureString(yMaxText, font).Width - 2, top - lineH / 2);
                g.DrawString(yMinText, font, textBrush, left - g.MeasureString(yMinText, font).Width - 2, bottom - lineH / 2);
                g.DrawString(Format(minX), font, textBrush, left, bottom + 2);
                string xMaxText = Format(maxX);
                g.DrawString(xMaxText, font, textBrush, right - g.MeasureString(xMaxText, font).Width, bottom + 2);

                // Curves, mapped a few pixels inside the border so edge points stay visible.
                const float inset = 5;
                float sx = (plot.Width - 2 * inset) / (maxX - minX);
                float sy = (plot.Height - 2 * inset) / (maxY - minY);
                g.SetClip(plot);
                g.SmoothingMode = SmoothingMode.AntiAlias;
                for (int k = 0; k < curves.Length; k++)
                {
                    PointF[] pts = points[k];
                    for (int i = 0; i < pts.Length; i++)
                    {
                        pts[i] = new PointF(left + inset + (pts[i].X - minX) * sx, bottom - inset - (pts[i].Y - minY) * sy);
                    }
                    Curve c = curves[k];
                    if (c.Style == DrawStyle.dot || pts.Length == 1)
                    {
                        float d = c.Width + 1;
                        using (var brush = new SolidBrush(c.Color))
                        {
                            foreach (PointF p in pts)
                            {
                                g.FillEllipse(brush, p.X - d / 2, p.Y - d / 2, d, d);
                            }
                        }
                    }
                    else if (pts.Length > 1)
                    {
                        using (var pen = new Pen(c.Color, c.Width) { LineJoin = c.Join, StartCap = c.Cap, EndCap = c.Cap })
                        {
                            g.DrawLines(pen, pts);
                        }
                    }
                }
                g.ResetClip();
            }
        }

        private static string Format(float v)
        {
            return v.ToString("G5", CultureInfo.InvariantCulture);
        }
    }
}
