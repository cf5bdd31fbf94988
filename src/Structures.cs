/*
 * Defines the binary layouts used with the device. Sequential layout with Pack = 1 removes all
 * padding, so each struct's marshaled size is the plain sum of its fields. This is what lets the
 * byte counts in the summaries match. Changing a field's type or order moves every later offset.
 */
using System.Runtime.InteropServices;

namespace IAP_Download_USART
{
    /// <summary>
    /// 电机参数（0x65 应答）：相电阻、相电感、磁链。
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct MotorParameter
    {
        /// <summary>
        /// Three floats at offsets 0, 4 and 8, 12 bytes in all.
        /// </summary>
        public float Rs;
        public float Ls;
        public float Flux;
    }

    /// <summary>
    /// 驱动器全部参数（0x67 读写），100 字节。
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ESC_INF
    {
        /// <summary>
        /// There are 25 fields, each a 4-byte uint or float, which gives the 100 bytes. For
        /// example, ESC_ID is the 9th field and sits at offset 32.
        /// </summary>
        public uint cmode;
        public float I_BW;
        public float KP_ASR;
        public float KI_ASR;
        public float KP_APR;
        public float KI_APR;
        public uint POLE;
        public float Gr;
        public uint ESC_ID;
        public uint MST_ID;
        public uint TIMEOUT;
        public float UV_Value;
        public float OV_Value;
        public float OT_Value;
        public float OC_Value;
        public float MAX_SPD;
        public float ACC;
        public float DEC;
        public float Rs;
        public float Ls;
        public float Flux;
        public float PMAX;
        public float VMAX;
        public float TMAX;
        public float KT_Value;
    }

    /// <summary>
    /// 编码器校准数据帧（MCU->PC），20 字节。
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct calibtation_Fream
    {
        /// <summary>
        /// Three floats, one int and one uint sit at offsets 0, 4, 8, 12 and 16, which makes 20
        /// bytes.
        /// </summary>
        public float refer;
        public float real;
        public float err;
        public int raw;
        public uint cnt;
    }

    /// <summary>
    /// 校准表数据包（PC->MCU），64 字节。
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CAL_PKG_DATA
    {
        public byte head;
        public byte cmd;
        /// <summary>
        /// ByValArray places these 60 bytes inline between cmd and flag rather than as a reference.
        /// That puts flag at offset 62 and index at 63, making 1 + 1 + 60 + 1 + 1 = 64 bytes. The
        /// array must be allocated with 60 entries before the struct is marshaled.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 60)]
        public byte[] data;
        public byte flag;
        public byte index;
    }
}
