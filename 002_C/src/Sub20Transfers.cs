/*
 * Wraps the native bus, GPIO, serial, FIFO, ADC, USB, EEPROM and sequence calls as boolean methods
 * on the device object. Each method reads the handle field; if it is null, it stores error code 18
 * in last_err and returns false without calling native code. Otherwise it pins the managed arrays
 * and ref arguments with fixed so native code can write into them, and makes one call. It stores
 * the returned code in last_err and reports success only when that code is zero. Calls whose
 * result is a count go through SetCount, which takes the error from the library's sub_errno
 * instead.
 */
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
			// The cast throws InvalidCastException unless Buffer is a byte[]. The buffer's length
			// is not passed to sub_i2c_scan, so its size is never checked on this side.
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
				// The whole array length is the read size. For example, a 4-byte buffer with
				// MemoryAddress 0 and MemoryAddressSize 1 asks for four bytes at a one-byte
				// address of 0.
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
			// Starting at 0 lets a call with an empty WriteBuffer go on to the read. It also makes
			// a call with both buffers empty succeed without any transfer.
			number = 0;
			fixed (byte* wbuf = (byte[])WriteBuffer)
			fixed (byte* rbuf = (byte[])ReadBuffer)
			{
				if (0 != WriteBuffer.Length)
				{
					// Memory address and address size are both 0, so the write sends only the
					// bytes in WriteBuffer.
					number = Module1.sub_i2c_write(h, SlaveAddress, 0, 0, wbuf, WriteBuffer.Length);
				}
				// The read runs only if the write succeeded or was skipped. For example, 1 write
				// byte and 2 read bytes give a 1-byte write and then a 2-byte read, while a failed
				// write leaves its code in last_err.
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
				// Descriptors is passed whole, with its byte length as the size; its record layout
				// is read only by the native side.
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

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool GPIO_SetConfig(uint config, uint mask)
		{
			void* h;
			int number;
			int get;
			h = handle;
			if (null == h)
			{
				this.last_err = 18;
				return false;
			}
			// get receives the value the native call writes back and is then discarded; only the
			// status code is kept.
			number = Module1.sub_gpio_config(h, (int)config, &get, (int)mask);
			this.last_err = number;
			return 0 == number;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool GPIO_Write(uint value, uint mask)
		{
			void* h;
			int number;
			int get;
			h = handle;
			if (null == h)
			{
				this.last_err = 18;
				return false;
			}
			number = Module1.sub_gpio_write(h, (int)value, &get, (int)mask);
			this.last_err = number;
			return 0 == number;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool GPIOB_GetConfig(ref uint config)
		{
			void* h;
			int number;
			h = handle;
			if (null == h)
			{
				this.last_err = 18;
				return false;
			}
			fixed (uint* get = &config)
			{
				// Passes 0 for both set and mask. The native result lands directly in config
				// through the pinned pointer, with its bits taken unchanged from int to uint.
				number = Module1.sub_gpiob_config(h, 0, (int*)get, 0);
			}
			this.last_err = number;
			return 0 == number;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool GPIOB_SetConfig(uint config, uint mask)
		{
			void* h;
			int number;
			int get;
			h = handle;
			if (null == h)
			{
				this.last_err = 18;
				return false;
			}
			number = Module1.sub_gpiob_config(h, (int)config, &get, (int)mask);
			this.last_err = number;
			return 0 == number;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool GPIOB_Write(uint value, uint mask)
		{
			void* h;
			int number;
			int get;
			h = handle;
			if (null == h)
			{
				this.last_err = 18;
				return false;
			}
			number = Module1.sub_gpiob_write(h, (int)value, &get, (int)mask);
			this.last_err = number;
			return 0 == number;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool SPI_Read(Array Buffer, int ss_pin, int ss_mode)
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
				// Slave-select pin and mode share one int: the pin is shifted left by 4 and ORed
				// with the mode, so pin 2 and mode 3 give 0x23. A null output pointer means
				// nothing is sent.
				number = Module1.sub_spi_transfer(h, null, buf, Buffer.Length, ss_pin << 4 | ss_mode);
			}
			this.last_err = number;
			return 0 == number;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool SPI_Transfer(Array Buffer, int ss_pin, int ss_mode)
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
				// The same pinned array is both output and input, so received bytes overwrite the
				// bytes that were sent.
				number = Module1.sub_spi_transfer(h, buf, buf, Buffer.Length, ss_pin << 4 | ss_mode);
			}
			this.last_err = number;
			return 0 == number;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool SPI_Transfer_EssEx(Array Buffer, string ss_mode, [MarshalAs(UnmanagedType.U1)] bool write, [MarshalAs(UnmanagedType.U1)] bool read)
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
				// write and read decide whether the buffer is passed as the output pointer, the
				// input pointer, both or neither. With both set, the received data replaces the
				// sent data.
				number = Module1.sub_spi_transfer_ess(h, write ? buf : null, read ? buf : null, Buffer.Length, ss_mode);
			}
			this.last_err = number;
			return 0 == number;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool SDIO_Transfer(Array OutBuffer, Array InBuffer, int ss_pin, int ss_mode)
		{
			void* h;
			int number;
			h = handle;
			if (null == h)
			{
				this.last_err = 18;
				return false;
			}
			fixed (byte* obuf = (byte[])OutBuffer)
			fixed (byte* ibuf = (byte[])InBuffer)
			{
				// Out and in lengths are passed separately, so the two arrays may differ in size.
				number = Module1.sub_sdio_transfer(h, obuf, ibuf, OutBuffer.Length, InBuffer.Length, ss_pin << 4 | ss_mode);
			}
			this.last_err = number;
			return 0 == number;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool RS_Read(Array Buffer, ref int Transferred)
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
				// A null transmit buffer of length 0 makes this a receive-only exchange. The
				// result is either a count or a negative error, and SetCount sorts out which.
				number = Module1.sub_rs_xfer(h, null, 0, buf, Buffer.Length);
			}
			return SetCount(number, ref Transferred);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool RS_Transfer(Array OutBuffer, Array InBuffer, ref int Transferred)
		{
			void* h;
			int number;
			h = handle;
			if (null == h)
			{
				this.last_err = 18;
				return false;
			}
			fixed (byte* obuf = (byte[])OutBuffer)
			fixed (byte* ibuf = (byte[])InBuffer)
			{
				number = Module1.sub_rs_xfer(h, obuf, OutBuffer.Length, ibuf, InBuffer.Length);
			}
			// On failure Transferred keeps its previous value.
			return SetCount(number, ref Transferred);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool FIFO_Read(Array Buffer, int Timeout_ms, ref int Transferred)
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
				number = Module1.sub_fifo_read(h, buf, Buffer.Length, Timeout_ms);
			}
			return SetCount(number, ref Transferred);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool ADC_Read(Array data, Array mux)
		{
			void* h;
			int number;
			h = handle;
			if (null == h)
			{
				this.last_err = 18;
				return false;
			}
			fixed (int* buf = (int[])data)
			fixed (int* channels = (int[])mux)
			{
				// The number of reads comes from mux alone; data's length is never passed or
				// checked here.
				number = Module1.sub_adc_read(h, buf, channels, mux.Length);
			}
			this.last_err = number;
			return 0 == number;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool MdioTransferEx(int Channel, Array Frames)
		{
			void* h;
			int number;
			h = handle;
			if (null == h)
			{
				this.last_err = 18;
				return false;
			}
			fixed (int* frames = (int[])Frames)
			{
				// Frames is a flat int array read as four ints per frame. For example, 8 ints give
				// a count of 2, and with 10 ints the last two fall outside the count.
				number = Module1.sub_mdio_xfer_ex(h, Channel, Frames.Length / 4, frames);
			}
			this.last_err = number;
			return 0 == number;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool RFFE_Transfer(int SlaveAddress, int Command, int RegisterAddress, Array Buffer, ref int ParityStatus)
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
			fixed (int* parity = &ParityStatus)
			{
				// ParityStatus is pinned so the native call can write the parity result straight
				// into the caller's variable.
				number = Module1.sub_rffe_xfer(h, SlaveAddress, Command, RegisterAddress, buf, Buffer.Length, parity);
			}
			this.last_err = number;
			return 0 == number;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool USB_Transaction(Array OutData, Array InData, int Timeout, ref int Received)
		{
			void* h;
			int number;
			h = handle;
			if (null == h)
			{
				this.last_err = 18;
				return false;
			}
			fixed (byte* obuf = (byte[])OutData)
			fixed (byte* ibuf = (byte[])InData)
			{
				// Timeout goes straight to the native to_ms argument, and Received gets the count
				// the call returns.
				number = Module1.sub_usb_transfer(h, obuf, OutData.Length, ibuf, InData.Length, Timeout);
			}
			return SetCount(number, ref Received);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool EEP_Read(int Address, Array Buffer)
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
				number = Module1.sub_eep_read(h, Address, buf, Buffer.Length);
			}
			this.last_err = number;
			return 0 == number;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool Sequence(string SeqStr, Array Buffer, ref int BytesInBuffer)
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
				// On success BytesInBuffer gets the non-negative result, not Buffer.Length.
				number = Module1.sub_sequence(h, SeqStr, buf, Buffer.Length);
			}
			return SetCount(number, ref BytesInBuffer);
		}

		/// <summary>
		/// Turns a count-or-error return into the bool convention. A negative number means failure,
		/// and the real code is read live from sub_errno through the pointer set in Module1's
		/// static constructor. For example, 12 sets count to 12 and last_err to 0, while -1 leaves
		/// count unchanged.
		/// </summary>
		private unsafe bool SetCount(int number, ref int count)
		{
			if (0 > number)
			{
				this.last_err = *Module1.__imp_sub_errno;
				return false;
			}
			count = number;
			this.last_err = 0;
			return true;
		}
	}
}
