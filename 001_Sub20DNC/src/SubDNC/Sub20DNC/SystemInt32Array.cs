/*
 * Gives COM callers an Int32 array they can build, read and write one element at a time, then pass
 * on as a System.Array through GetSystemArray. Both creation paths always produce a zero-based
 * array.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace Talvodex
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ProgId("SystemInt32Array")]
    [Guid("58E1E4E7-9D8F-4f66-9F3E-0C84AA32706C")]
    public class SystemInt32Array
    {
        public System.Array array;

        public void CreateInstance(Int32 Length)
        {
            array = System.Array.CreateInstance(typeof(Int32), Length);
        }

        /// <summary>
        /// Copies any one-dimensional array into a new zero-based Int32 array, adding the source's
        /// lower bound to each index so its first element is read first.
        /// </summary>
        public void CreateInstance(Object ArrayObject)
        {
            Int32 i;
            System.Array VArray;

            VArray = (System.Array)ArrayObject;
            array = System.Array.CreateInstance(typeof(Int32), VArray.GetLength(0));

            for (i = 0; i < array.GetLength(0); )
            {
                // Convert.ChangeType throws OverflowException for values outside the Int32 range,
                // unlike the byte version, which truncates.
                array.SetValue(System.Convert.ChangeType(VArray.GetValue(i + VArray.GetLowerBound(0)), typeof(Int32)), i);
                i += 1;
            };
        }

        public System.Int32 GetValue(Int32 index)
        {
            return (System.Int32)System.Convert.ChangeType(array.GetValue(index), typeof(Int32));
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public System.Boolean SetValue(Int32 value, Int32 index)
        {
            array.SetValue(value, index);
            // Always returns true; out-of-range indexes, or a call before CreateInstance, throw
            // instead.
            return true;
        }

        public System.Array GetSystemArray()
        {
            return array;
        }

    }
}
