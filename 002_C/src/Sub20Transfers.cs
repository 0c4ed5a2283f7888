using System;
using System.Runtime.InteropServices;
namespace Talvodex
{
	public partial class Sub20
	{
		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool I2C_Scan(Array Buffer, ref int SlaveCnt)
		{
			void* h;
			int number;
			h = handle;
			if (null == h)
			{
				this.last_err = 18;
				return false;
			}
			fixed (byte* buf = (byte[])Buffer)
			fixed (int* cnt = &SlaveCnt)
			{
				number = Module1.sub_i2c_scan(h, cnt, buf);
			}
			this.last_err = number;
			return 0 == number;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool I2C_Read(int SlaveAddress, int MemoryAddress, int MemoryAddressSize, Array Buffer)
		{
			void* h;
			int number;
			h = handle;
			if (null == h)
			{
				this.last_err = 18;
				return false;
			}
			fixed (byte* buf = (byte[])Buffer)
			{
				number = Module1.sub_i2c_read(h, SlaveAddress, MemoryAddress, MemoryAddressSize, buf, Buffer.Length);
			}
			this.last_err = number;
			return 0 == number;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool I2C_Transfer(int SlaveAddress, Array WriteBuffer, Array ReadBuffer)
		{
			void* h;
			int number;
			h = handle;
			if (null == h)
			{
				this.last_err = 18;
				return false;
			}
			number = 0;
			fixed (byte* wbuf = (byte[])WriteBuffer)
			fixed (byte* rbuf = (byte[])ReadBuffer)
			{
				if (0 != WriteBuffer.Length)
				{
					number = Module1.sub_i2c_write(h, SlaveAddress, 0, 0, wbuf, WriteBuffer.Length);
				}
				if (0 == number && 0 != ReadBuffer.Length)
				{
					number = Module1.sub_i2c_read(h, SlaveAddress, 0, 0, rbuf, ReadBuffer.Length);
				}
			}
			this.last_err = number;
			return 0 == number;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool I2C_HS_ReadWrite(int MasterCode, Array Descriptors)
		{
			void* h;
			int number;
			h = handle;
			if (null == h)
			{
				this.last_err = 18;
				return false;
			}
			fixed (byte* records = (byte[])Descriptors)
			{
				number = Module1.sub_i2c_hs_rw(h, MasterCode, records, Descriptors.Length);
			}
			this.last_err = number;
			return 0 == number;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool I2C_BB_Scan(int Channel, Array Buffer, ref int SlaveCnt)
		{
			void* h;
			int number;
			h = handle;
			if (null == h)
			{
				this.last_err = 18;
				return false;
			}
			fixed (byte* buf = (byte[])Buffer)
			fixed (int* cnt = &SlaveCnt)
			{
				number = Module1.sub_bb_i2c_scan(h, Channel, cnt, buf);
			}
			this.last_err = number;
			return 0 == number;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool I2C_BB_Read(int Channel, int SlaveAddress, int MemoryAddress, int MemoryAddressSize, Array Buffer)
		{
			void* h;
			int number;
			h = handle;
			if (null == h)
			{
				this.last_err = 18;
				return false;
			}
			fixed (byte* buf = (byte[])Buffer)
			{
				number = Module1.sub_bb_i2c_read(h, Channel, SlaveAddress, MemoryAddress, MemoryAddressSize, buf, Buffer.Length);
			}
			this.last_err = number;
			return 0 == number;
		}
	}
}
