using System;

namespace DM_TOOLS_USART
{
    /// <summary>
    /// 字节队列：数据总是从下标 0 开始存放，写入追加在末尾，读取不移除，Clear 丢弃最早的数据。
    /// </summary>
    public class FIFO
    {
        private readonly byte[] buffer;
        private int dataEnd = 0;

        public FIFO(int capacity)
        {
            buffer = new byte[capacity];
        }

        /// <summary>
        /// 队列中的字节数。
        /// </summary>
        public int DataCount
        {
            get { return dataEnd; }
        }

        /// <summary>
        /// 数据末尾位置，数据从 0 开始，所以与 DataCount 相同。
        /// </summary>
        public int DataEnd
        {
            get { return dataEnd; }
        }

        public void WriteBuffer(byte[] buf, int offset, int count)
        {
            Buffer.BlockCopy(buf, offset, buffer, dataEnd, count);
            dataEnd += count;
        }

        public void ReadBuffer(byte[] buf, int offset, int count)
        {
            Buffer.BlockCopy(buffer, 0, buf, offset, count);
        }

        public void Clear(int count)
        {
            if (count >= dataEnd)
            {
                dataEnd = 0;
                return;
            }
            Buffer.BlockCopy(buffer, count, buffer, 0, dataEnd - count);
            dataEnd -= count;
        }
    }
}
