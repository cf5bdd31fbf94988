using System;
using System.IO.Ports;

namespace dmactool
{
    /// <summary>
    /// 串口转 CAN 适配器的协议：下发 CAN 发送帧，解释适配器上传帧的命令码。
    /// </summary>
    public class CanProcess
    {
        /// <summary>
        /// 相邻两次发送之间的间隔（毫秒）。
        /// </summary>
        private const ushort SendIntervalMs = 1;

        /// <summary>
        /// 发送帧，22 字节：55 AA, 发送次数(uint32), 间隔毫秒(uint16), 帧类型(0 标准帧, 1 扩展帧),
        /// CANID(uint32), 数据长度, 8 字节数据（不足补 0）。多字节数值均为小端。
        /// canId 为十进制文本（如 ID 输入框），不是十进制时按十六进制解析（如 "7FF"）。
        /// </summary>
        public void SendToCanData(SerialPort port, byte[] data, string canId, int count, bool standardFrame)
        {
            uint id;
            if (!uint.TryParse(canId, out id))
            {
                id = Convert.ToUInt32(canId, 16);
            }
            int length = Math.Min(data.Length, 8);
            byte[] frame = new byte[22];
            frame[0] = 0x55;
            frame[1] = 0xAA;
            BitConverter.GetBytes((uint)count).CopyTo(frame, 2);
            BitConverter.GetBytes(SendIntervalMs).CopyTo(frame, 6);
            frame[8] = (byte)(standardFrame ? 0 : 1);
            BitConverter.GetBytes(id).CopyTo(frame, 9);
            frame[13] = (byte)length;
            Array.Copy(data, 0, frame, 14, length);
            port.Write(frame, 0, frame.Length);
        }

        /// <summary>
        /// 适配器上传帧的命令码含义。
        /// </summary>
        public string ParsingCommand(byte cmd)
        {
            switch (cmd)
            {
                case 0x01:
                    return "心跳数据";
                case 0x11:
                    return "接收到CAN数据";
                case 0x21:
                    return "设置波特率成功";
                case 0x22:
                    return "设置波特率失败";
                default:
                    return "未知命令";
            }
        }
    }
}
