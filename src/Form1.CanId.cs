using System;
using System.IO.Ports;
using System.Windows.Forms;
using dmactool;
namespace IAP_Download_USART
{
	public partial class Form1 : Form
	{
		private void button13_Click(object sender, EventArgs e)
		{
			byte[] buffer1={170, 0, 0, 85};
			// Masking to 7 bits keeps the checked cast in range, so 200 becomes 72. Empty or
			// non-numeric text makes Parse throw: the message is shown and nothing is sent.
			try
			{
				buffer1[1]=checked((byte)(uint.Parse(this.SlaveID.Text)&127u));
				buffer1[2]=checked((byte)(uint.Parse(this.MasterID.Text)&127u));
			}
			catch
			{
				MessageBox.Show("数据输入有误，无法进行转换！", "提示");
				return;
			}
			this._canmasterid=buffer1[2];
			this.tocan.SendToCanData(this.serialPort, buffer1, "7FF", 1, true);
			this._readcanidflag=true;
		}
		private void Version_Click(object sender, EventArgs e)
		{
		}
		private void SlaveID_TextChanged(object sender, EventArgs e)
		{
			uint value;
			if (uint.TryParse(this.SlaveID.Text, out value))
			{
				this._canslaveid=value;
			}
		}
		private void MasterID_TextChanged(object sender, EventArgs e)
		{
			uint value;
			if (uint.TryParse(this.MasterID.Text, out value))
			{
				this._canmasterid=value;
			}
		}
		private void SendInterval_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Throws on text outside 0 to 65535.
			this._timeinterval=ushort.Parse(this.SendInterval.Text);
		}
		private void label47_Click(object sender, EventArgs e)
		{
		}
		private void button7_Click_1(object sender, EventArgs e)
		{
		}
		public void delay_us(long delay_Time)
		{
			long t2=0;
			long t1=0;
			long num1=0;
			long t3=0;
			QueryPerformanceFrequency(ref num1);
			// Converts microseconds to counter ticks: at 10,000,000 ticks per second, 50 us gives
			// 500 ticks. Checked multiply throws rather than wrapping.
			long num2=checked(delay_Time*num1)/1000000;
			QueryPerformanceCounter(ref t1);
			while (t3<num2)
			{
				QueryPerformanceCounter(ref t2);
				t3=checked(t2-t1);
			}
		}
		protected override void Dispose(bool disposing)
		{
			try
			{
				if (disposing&&this.components!=null)
				{
					this.components.Dispose();
				}
				base.Dispose(disposing);
			}
			catch
			{
			}
		}
	}
}
