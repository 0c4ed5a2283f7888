/*
 * Wraps one managed Int32 array so a COM client such as VBA can create, fill, read and pass an
 * int[]. Each CreateInstance overload replaces the array field that GetValue, SetValue and
 * GetSystemArray use, so one of them must be called first; before that, those calls hit a null
 * reference.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
 
namespace Talvodex
{
    ///<summary>
    /// 提供 <see cref="SystemInt32Array" /> 类型的托管实现接口
    ///</summary>
    [Guid("58E1E4E7-9D8F-4f66-9F3E-0C84AA32706C")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ProgId("SystemInt32Array")]
    [ComVisible(true)]
    public class SystemInt32Array
    {
        public System.Array array;

        ///<summary>
        /// 创建SystemInt32Array指定长度实例
        ///</summary>
        ///<param name="Length">指定数组长度参数.</param>
        ///<COMVisible>True/curr>
        ///<remarks>该方法用户为VBA提供创建int[]实例对象支持.</remarks>
        public void CreateInstance(int Length)
        {
            array = Array.CreateInstance(typeof(int), Length);
        }
        
        ///<summary>
        /// 创建SystemInt32Array非空拷贝对象
        ///</summary>
        ///<param name="ArrayObject">伺创建SystemInt32Array非空对象.</param>
        ///<COMVisible>True/curr>
        ///<remarks>该方法用户为VBA提供创建int[]实例对象支持.</remarks>
        public void CreateInstance(object ArrayObject)
        {
            Array _arrayobject;
            _arrayobject = (System.Array)ArrayObject;
            // The copy keeps the source length but starts at index 0, whatever lower bound the VBA
            // array has.
            array = Array.CreateInstance(typeof(int), _arrayobject.GetLength(0));
            for (int i = 0; i < array.GetLength(0); i++)
            {
                 // Source bounds 1 to 3 map to targets 0 to 2; Convert.ToInt32 rounds a double
                 // such as 2.5 to 2 and throws on values outside the Int32 range.
                 array.SetValue(Convert.ToInt32(_arrayobject.GetValue(i + _arrayobject.GetLowerBound(0))), i);
            }
        }
        ///<summary>
        /// 获取指定下标的数组值.
        ///</summary>
        ///<param name="index">索引号.</param>
        ///<COMVisible>True/curr>
        public int GetValue(int index)
        {
            return Convert.ToInt32(array.GetValue(index));
        }

        ///<summary>
        /// 设置指定下标的数组值.
        ///</summary>
        ///<param name="value">设置的值.</param>
        ///<param name="index">索引号.</param>
        ///<COMVisible>True/curr>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool SetValue(int value, int index)
        {
            // Returns true whenever it returns at all; a bad index throws instead of giving false.
            array.SetValue(value, index);
            return true;
        }
        ///<summary>
        /// 返回托管raw数组.
        ///</summary>
        ///<COMVisible>True/curr>
        public System.Array GetSystemArray()
        {
            return array;

        }
    }

}
