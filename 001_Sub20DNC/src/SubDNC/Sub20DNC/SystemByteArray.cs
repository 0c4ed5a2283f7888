/*
 * Gives COM callers a byte array they can build, read and write one element at a time, then pass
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
    [ProgId("SystemByteArray")]
    [Guid("61741724-FEDD-4e5b-BC94-833A0F550AB4")]
    public class SystemByteArray
    {
        public System.Array array;

        public void CreateInstance(Int32 Length)
        {
            array = System.Array.CreateInstance(typeof(Byte), Length);
        }

        /// <summary>
        /// Copies any one-dimensional array into a new zero-based byte array. The source's lower
        /// bound is added to each index, so sources with nonzero lower bounds are also read from
        /// their first element.
        /// </summary>
        public void CreateInstance(Object ArrayObject)
        {
            Int32 i;
            System.Array VArray;

            VArray = (System.Array) ArrayObject;
            array = System.Array.CreateInstance(typeof(Byte), VArray.GetLength(0));

            for(i=0; i < array.GetLength(0) ; )
            {
                // Each element goes through Convert.ToInt32 and an unchecked byte cast, keeping
                // only the low 8 bits; 300 becomes 44.
                array.SetValue((Byte)System.Convert.ToInt32(VArray.GetValue(i + VArray.GetLowerBound(0))), i);
                i += 1;
            };
        }

        public System.Byte GetValue(Int32 index)
        {
            // Throws if CreateInstance has not run, because array is still null.
            return (System.Byte) System.Convert.ChangeType(array.GetValue(index), typeof(Byte));
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public System.Boolean SetValue(Byte value, Int32 index)
        {
            // Always returns true; out-of-range indexes throw instead of returning false.
            array.SetValue(value, index);
            return true;
        }

        public System.Array GetSystemArray()
        {
            return array;
        }

    }
}
