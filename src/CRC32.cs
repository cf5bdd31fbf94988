namespace DM_TOOLS_USART
{
    /// <summary>
    /// Form1 只创建它的实例，没有调用任何成员。
    /// </summary>
    public class CRC32
    {
    }
}
