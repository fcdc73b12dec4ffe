/*
 * Declares P/Invoke entry points into the native mwxrf32.dll. They cover opening and closing a
 * port, hex and ASCII conversion, requesting a card, key authentication, block read and write,
 * value-block operations and a beep. Every function uses stdcall and returns an Int16 status. The
 * DLL is loaded on the first call, so a missing library appears as DllNotFoundException only when
 * a method is first used. Because SetLastError is true, the native error code can be read with
 * Marshal.GetLastWin32Error immediately after a call.
 */
using System;
using System.Runtime.InteropServices;

namespace DBUtility
{
    /// <summary>
    /// Every member is static. Byte arrays are passed as pointers to the caller's buffer, so calls
    /// that fill a buffer need arrays at least as large as the native side writes, and those writes
    /// appear directly in the arrays. Int64 and UInt64 arguments are always passed as 8-byte
    /// values. rf_readval returns its value through the Int64 array the caller supplies. CharSet
    /// has no effect here, since no parameter is a string.
    /// </summary>
    public class mwxrf32dll
    {
        //初始化通讯口
        [DllImport("mwxrf32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "rf_init")]
        public static extern Int16 rf_init(byte nPort, Int64 ulBaud);
        //关闭通讯口
        [DllImport("mwxrf32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "rf_exit")]
        public static extern Int16 rf_exit(Int32 icdev);
        //把16进制字符串转换成ASCII字符串
        [DllImport("mwxrf32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "hex_a")]
        public static extern Int16 hex_a([MarshalAs(UnmanagedType.LPArray)] Byte[] sHex, [MarshalAs(UnmanagedType.LPArray)] Byte[] sAsc, UInt64 ulLength);
        //把ASCII字符串转换成16进制字符串
        [DllImport("mwxrf32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "a_hex")]
        public static extern Int16 a_hex([MarshalAs(UnmanagedType.LPArray)] Byte[] sAsc, [MarshalAs(UnmanagedType.LPArray)] Byte[] sHex, UInt64 ulLength);
        //请求一张卡
        [DllImport("mwxrf32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "rf_request")]
        public static extern Int16 rf_request(Int32 icdev, Byte mode, [MarshalAs(UnmanagedType.LPArray)] Byte[] sAtr);
        //直接验证密码
        [DllImport("mwxrf32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "rf_authentication_key")]
        public static extern Int16 rf_authentication_key(Int32 icdev, Byte mode, Byte _BlockNr, [MarshalAs(UnmanagedType.LPArray)] Byte[] key);
        //读取块
        [DllImport("mwxrf32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "rf_read")]
        public static extern Int16 rf_read(Int32 icdev, Byte Add, [MarshalAs(UnmanagedType.LPArray)] Byte[] read);
        //写入块
        [DllImport("mwxrf32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "rf_write")]
        public static extern Int16 rf_write(Int32 icdev, Byte Add, [MarshalAs(UnmanagedType.LPArray)] Byte[] write);
        //初始化块为数据块
        [DllImport("mwxrf32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "rf_initval")]
        public static extern Int16 rf_initval(Int32 icdev, Byte Add, Int64 val);
        //增加数据块的值
        [DllImport("mwxrf32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "rf_increment")]
        public static extern Int16 rf_increment(Int32 icdev, Byte Add, Int64 val);
        //减少数据块的值
        [DllImport("mwxrf32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "rf_decrement")]
        public static extern Int16 rf_decrement(Int32 icdev, Byte Add, Int64 val);
        //读取数据块的值
        [DllImport("mwxrf32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "rf_readval")]
        public static extern Int16 rf_readval(Int32 icdev, Byte Add, [MarshalAs(UnmanagedType.LPArray)] Int64[] val);
        //蜂鸣
        [DllImport("mwxrf32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "rf_beep")]
        public static extern Int16 rf_beep(Int32 icdev, Int16 _Msec);
    }
}
