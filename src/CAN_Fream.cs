using System.Runtime.InteropServices;

namespace dmactool
{
    /// <summary>
    /// 适配器上传的 CAN 接收帧，16 字节：AA, CMD, 长度(低 4 位字节数, bit7 远程帧), CANID, 8 字节数据, 55。
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CAN_Fream
    {
        public byte head;
        public byte CMD;
        public byte canDataLen;
        public uint CANID;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] canData;
        public byte tail;
    }
}
