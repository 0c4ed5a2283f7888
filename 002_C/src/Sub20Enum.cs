using System;
using System.Runtime.InteropServices;

namespace Talvodex
{
    /// <summary>
    /// 串口/USB设备枚举类
    /// </summary>
    [Guid("A202F120-6F10-4a9c-949B-2288B374CDEB")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ProgId("sub20enum")]
    [ComVisible(true)]
    public class Sub20Enum : IDisposable
    {
        public Sub20Enum()
        {
        }

        private void OnFinalize()
        {
        }

        /// <summary>
        /// 设置Sub20底层调用C语言部分函数的显示级别，将调试函数调用输出到指定文件。
        /// </summary>
        /// <param name="level">指定显示级别，取值范围从0~3.               \n
        ///                    0x00表示不显示库函数调用信息。信息被抑制。 \n
        ///                    0x01表示显示库函数调用信息。                \n
        ///                    0x02表示显示COM口查找信息。                 \n
        ///                    0x03表示射频读写信息显示。                  \n
        /// </param>
        /// <returns>该函数执行成功返回true,否则返回false.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool SetDebugLevel(int level)
        {
            // The native call returns 0 on success, and any other code gives false. The result is
            // marshalled to COM callers as a one-byte bool.
            return Module1.sub_set_debug_level(level) == 0;
        }

        /// <summary>
        ///  枚举所有连接到计算机的设备并返回一个设备信息结构体的句柄。
        ///  枚举操作支持串口设备和USB设备。
        /// </summary>
        /// <param name="Ref"> 该参数保留[使用0]</param>
        /// <returns>如果查找设备成功，该函数返回一个有效的 HANDLE（设备信息结构体列表）。否则返回 0 。</returns>
        public unsafe UInt64 GetNext(UInt64 Ref)
        {          
            return Module1.sub_find_devices(Ref);
        }

        /// <summary>
        /// 针对vba不支持uint64数据类型，执行sub_find_devices函数
        /// </summary>
        /// <param name="Ref">该参数保留[使用0]</param>
        /// <returns>如果查找设备成功，该函数返回一个有效的 HANDLE（设备信息结构体列表）。否则返回 0 。</returns>
        public unsafe Int64 GetNextEx(Int64 Ref)
        {
            return Module1.sub_find_devices(Ref);
        }

        /// <summary>
        /// Derived classes override this to release their own resources. It receives true only when
        /// called from the public Dispose.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
        }
        /// <summary>
        /// Dispose类方法，释放托管资源和非托管资源
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            // Dispose(true) runs before finalization is suppressed, so any cleanup in an override
            // still happens.
            GC.SuppressFinalize(this);
        }
    }
}
