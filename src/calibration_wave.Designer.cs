namespace IAP_Download_USART
{
    partial class calibration_wave
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.button1 = new System.Windows.Forms.Button();
            this.zGraph4 = new ZhengJuyin.UI.ZGraph();
            this.zGraph3 = new ZhengJuyin.UI.ZGraph();
            this.zGraph2 = new ZhengJuyin.UI.ZGraph();
            this.zGraph1 = new ZhengJuyin.UI.ZGraph();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(468, 5);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 4;
            this.button1.Text = "保存";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // zGraph4
            // 
            this.zGraph4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.zGraph4.AutoScroll = true;
            this.zGraph4.BackColor = System.Drawing.Color.White;
            this.zGraph4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.zGraph4.Location = new System.Drawing.Point(500, 381);
            this.zGraph4.m_backColorH = System.Drawing.Color.FromArgb(200, 200, 200);
            this.zGraph4.m_backColorL = System.Drawing.Color.FromArgb(255, 255, 255);
            this.zGraph4.m_BigXYBackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.zGraph4.m_BigXYButtonBackColor = System.Drawing.Color.FromArgb(200, 255, 255, 255);
            this.zGraph4.m_BigXYButtonForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.zGraph4.m_ControlButtonBackColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.zGraph4.m_ControlButtonForeColorH = System.Drawing.Color.FromArgb(100, 100, 100);
            this.zGraph4.m_ControlButtonForeColorL = System.Drawing.Color.FromArgb(250, 250, 250);
            this.zGraph4.m_ControlItemBackColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.zGraph4.m_coordinateLineColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.zGraph4.m_coordinateStringColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.zGraph4.m_coordinateStringTitleColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.zGraph4.m_DirectionBackColor = System.Drawing.Color.FromArgb(32, 32, 32);
            this.zGraph4.m_DirectionForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.zGraph4.m_fXBeginSYS = 0F;
            this.zGraph4.m_fXEndSYS = 0.1F;
            this.zGraph4.m_fYBeginSYS = 0F;
            this.zGraph4.m_fYEndSYS = 0.1F;
            this.zGraph4.m_GraphBackColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.zGraph4.m_iLineShowColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.zGraph4.m_iLineShowColorAlpha = 100;
            this.zGraph4.m_SySnameX = "X轴坐标";
            this.zGraph4.m_SySnameY = "Y轴坐标";
            this.zGraph4.m_SyStitle = "校准效果";
            this.zGraph4.m_titleBorderColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.zGraph4.m_titleColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.zGraph4.m_titlePosition = 0.4F;
            this.zGraph4.m_titleSize = 14;
            this.zGraph4.Margin = new System.Windows.Forms.Padding(0);
            this.zGraph4.MinimumSize = new System.Drawing.Size(390, 270);
            this.zGraph4.Name = "zGraph4";
            this.zGraph4.Size = new System.Drawing.Size(500, 350);
            this.zGraph4.TabIndex = 3;
            // 
            // zGraph3
            // 
            this.zGraph3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.zGraph3.AutoScroll = true;
            this.zGraph3.BackColor = System.Drawing.Color.White;
            this.zGraph3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.zGraph3.Location = new System.Drawing.Point(500, 31);
            this.zGraph3.m_backColorH = System.Drawing.Color.FromArgb(200, 200, 200);
            this.zGraph3.m_backColorL = System.Drawing.Color.FromArgb(255, 255, 255);
            this.zGraph3.m_BigXYBackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.zGraph3.m_BigXYButtonBackColor = System.Drawing.Color.FromArgb(200, 255, 255, 255);
            this.zGraph3.m_BigXYButtonForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.zGraph3.m_ControlButtonBackColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.zGraph3.m_ControlButtonForeColorH = System.Drawing.Color.FromArgb(100, 100, 100);
            this.zGraph3.m_ControlButtonForeColorL = System.Drawing.Color.FromArgb(250, 250, 250);
            this.zGraph3.m_ControlItemBackColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.zGraph3.m_coordinateLineColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.zGraph3.m_coordinateStringColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.zGraph3.m_coordinateStringTitleColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.zGraph3.m_DirectionBackColor = System.Drawing.Color.FromArgb(32, 32, 32);
            this.zGraph3.m_DirectionForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.zGraph3.m_fXBeginSYS = 0F;
            this.zGraph3.m_fXEndSYS = 0.1F;
            this.zGraph3.m_fYBeginSYS = 0F;
            this.zGraph3.m_fYEndSYS = 0.1F;
            this.zGraph3.m_GraphBackColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.zGraph3.m_iLineShowColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.zGraph3.m_iLineShowColorAlpha = 100;
            this.zGraph3.m_SySnameX = "X轴坐标";
            this.zGraph3.m_SySnameY = "Y轴坐标";
            this.zGraph3.m_SyStitle = "补偿点云";
            this.zGraph3.m_titleBorderColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.zGraph3.m_titleColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.zGraph3.m_titlePosition = 0.4F;
            this.zGraph3.m_titleSize = 14;
            this.zGraph3.Margin = new System.Windows.Forms.Padding(0);
            this.zGraph3.MinimumSize = new System.Drawing.Size(390, 270);
            this.zGraph3.Name = "zGraph3";
            this.zGraph3.Size = new System.Drawing.Size(500, 350);
            this.zGraph3.TabIndex = 2;
            // 
            // zGraph2
            // 
            this.zGraph2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.zGraph2.AutoScroll = true;
            this.zGraph2.BackColor = System.Drawing.Color.White;
            this.zGraph2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.zGraph2.Location = new System.Drawing.Point(0, 381);
            this.zGraph2.m_backColorH = System.Drawing.Color.FromArgb(200, 200, 200);
            this.zGraph2.m_backColorL = System.Drawing.Color.FromArgb(255, 255, 255);
            this.zGraph2.m_BigXYBackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.zGraph2.m_BigXYButtonBackColor = System.Drawing.Color.FromArgb(200, 255, 255, 255);
            this.zGraph2.m_BigXYButtonForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.zGraph2.m_ControlButtonBackColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.zGraph2.m_ControlButtonForeColorH = System.Drawing.Color.FromArgb(100, 100, 100);
            this.zGraph2.m_ControlButtonForeColorL = System.Drawing.Color.FromArgb(250, 250, 250);
            this.zGraph2.m_ControlItemBackColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.zGraph2.m_coordinateLineColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.zGraph2.m_coordinateStringColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.zGraph2.m_coordinateStringTitleColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.zGraph2.m_DirectionBackColor = System.Drawing.Color.FromArgb(32, 32, 32);
            this.zGraph2.m_DirectionForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.zGraph2.m_fXBeginSYS = 0F;
            this.zGraph2.m_fXEndSYS = 0.1F;
            this.zGraph2.m_fYBeginSYS = 0F;
            this.zGraph2.m_fYEndSYS = 0.1F;
            this.zGraph2.m_GraphBackColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.zGraph2.m_iLineShowColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.zGraph2.m_iLineShowColorAlpha = 100;
            this.zGraph2.m_SySnameX = "X轴坐标";
            this.zGraph2.m_SySnameY = "Y轴坐标";
            this.zGraph2.m_SyStitle = "脉动数据";
            this.zGraph2.m_titleBorderColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.zGraph2.m_titleColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.zGraph2.m_titlePosition = 0.4F;
            this.zGraph2.m_titleSize = 14;
            this.zGraph2.Margin = new System.Windows.Forms.Padding(0);
            this.zGraph2.MinimumSize = new System.Drawing.Size(390, 270);
            this.zGraph2.Name = "zGraph2";
            this.zGraph2.Size = new System.Drawing.Size(500, 350);
            this.zGraph2.TabIndex = 1;
            // 
            // zGraph1
            // 
            this.zGraph1.AutoScroll = true;
            this.zGraph1.AutoSize = true;
            this.zGraph1.BackColor = System.Drawing.Color.White;
            this.zGraph1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.zGraph1.Location = new System.Drawing.Point(0, 31);
            this.zGraph1.m_backColorH = System.Drawing.Color.FromArgb(200, 200, 200);
            this.zGraph1.m_backColorL = System.Drawing.Color.FromArgb(255, 255, 255);
            this.zGraph1.m_BigXYBackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.zGraph1.m_BigXYButtonBackColor = System.Drawing.Color.FromArgb(200, 255, 255, 255);
            this.zGraph1.m_BigXYButtonForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.zGraph1.m_ControlButtonBackColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.zGraph1.m_ControlButtonForeColorH = System.Drawing.Color.FromArgb(100, 100, 100);
            this.zGraph1.m_ControlButtonForeColorL = System.Drawing.Color.FromArgb(250, 250, 250);
            this.zGraph1.m_ControlItemBackColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.zGraph1.m_coordinateLineColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.zGraph1.m_coordinateStringColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.zGraph1.m_coordinateStringTitleColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.zGraph1.m_DirectionBackColor = System.Drawing.Color.FromArgb(32, 32, 32);
            this.zGraph1.m_DirectionForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.zGraph1.m_fXBeginSYS = 0F;
            this.zGraph1.m_fXEndSYS = 0.1F;
            this.zGraph1.m_fYBeginSYS = 0F;
            this.zGraph1.m_fYEndSYS = 0.1F;
            this.zGraph1.m_GraphBackColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.zGraph1.m_iLineShowColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.zGraph1.m_iLineShowColorAlpha = 100;
            this.zGraph1.m_SySnameX = "X轴坐标";
            this.zGraph1.m_SySnameY = "Y轴坐标";
            this.zGraph1.m_SyStitle = "原始数据";
            this.zGraph1.m_titleBorderColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.zGraph1.m_titleColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.zGraph1.m_titlePosition = 0.4F;
            this.zGraph1.m_titleSize = 14;
            this.zGraph1.Margin = new System.Windows.Forms.Padding(0);
            this.zGraph1.MinimumSize = new System.Drawing.Size(390, 270);
            this.zGraph1.Name = "zGraph1";
            this.zGraph1.Size = new System.Drawing.Size(500, 350);
            this.zGraph1.TabIndex = 0;
            // 
            // calibration_wave
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1004, 723);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.zGraph4);
            this.Controls.Add(this.zGraph3);
            this.Controls.Add(this.zGraph2);
            this.Controls.Add(this.zGraph1);
            this.Name = "calibration_wave";
            this.Text = "calibration_wave";
            this.Load += new System.EventHandler(this.calibration_wave_Load);
            this.SizeChanged += new System.EventHandler(this.calibration_wave_SizeChanged);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private ZhengJuyin.UI.ZGraph zGraph1;
        private ZhengJuyin.UI.ZGraph zGraph2;
        private ZhengJuyin.UI.ZGraph zGraph3;
        private ZhengJuyin.UI.ZGraph zGraph4;
        private System.Windows.Forms.Button button1;
    }
}
