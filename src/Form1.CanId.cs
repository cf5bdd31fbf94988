/*
 * Handles the CAN ID controls of the form: one button packs the slave and master IDs into a
 * four-byte frame and sends it over the serial port, text-change handlers cache parsed IDs, and a
 * busy-wait helper delays in microseconds.
 */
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
			byte[] cmd={0xAA, 0x00, 0x00, 0x55};
			// Masking to 7 bits keeps the cast in range, so 200 becomes 72. Empty or
			// non-numeric text makes Parse throw: the message is shown and nothing is sent.
			try
			{
				cmd[1]=(byte)(uint.Parse(this.SlaveID.Text)&127u);
				cmd[2]=(byte)(uint.Parse(this.MasterID.Text)&127u);
			}
			catch
			{
				MessageBox.Show("数据输入有误，无法进行转换！", "提示");
				return;
			}
			// Stores the masked value, so 200 becomes 72 here, while MasterID_TextChanged stores
			// 200 unmasked.
			this._canmasterid=cmd[2];
			this.tocan.SendToCanData(this.serialPort, cmd, "7FF", 1, true);
			this._readcanidflag=true;
		}
		private void Version_Click(object sender, EventArgs e)
		{
		}
		private void SlaveID_TextChanged(object sender, EventArgs e)
		{
			uint value;
			// Empty or invalid text keeps the previous ID.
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
			long now=0;
			long start=0;
			long frequency=0;
			long elapsed=0;
			QueryPerformanceFrequency(ref frequency);
			// Multiplying before dividing keeps precision: 50 µs at 10,000,000 ticks per second
			// gives 500 ticks.
			long delayTicks=checked(delay_Time*frequency)/1000000;
			QueryPerformanceCounter(ref start);
			// Spins, blocking the calling thread for the whole delay.
			while (elapsed<delayTicks)
			{
				QueryPerformanceCounter(ref now);
				elapsed=checked(now-start);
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
