/*
 * Checks that FIFO keeps byte order through several operations. These are a write from an offset,
 * a read that leaves the data in place (DataCount stays 5), Clear of two bytes, a read into an
 * offset of the destination, and Clear of everything up to DataEnd.
 */
using DM_TOOLS_USART;
using Xunit;

public class FifoTests
{
    [Fact]
    public void KeepsOrderAcrossWriteReadAndClear()
    {
        FIFO fifo = new FIFO(64);
        fifo.WriteBuffer(new byte[] { 9, 1, 2, 3, 9 }, 1, 3);
        fifo.WriteBuffer(new byte[] { 4, 5 }, 0, 2);

        byte[] peek = new byte[3];
        fifo.ReadBuffer(peek, 0, 3);
        Assert.Equal(new byte[] { 1, 2, 3 }, peek);
        Assert.Equal(5, fifo.DataCount);

        fifo.Clear(2);
        byte[] rest = new byte[4];
        fifo.ReadBuffer(rest, 1, 3);
        Assert.Equal(new byte[] { 0, 3, 4, 5 }, rest);
        Assert.Equal(3, fifo.DataEnd);

        fifo.WriteBuffer(new byte[] { 6 }, 0, 1);
        fifo.Clear(fifo.DataEnd);
        Assert.Equal(0, fifo.DataCount);
    }
}
