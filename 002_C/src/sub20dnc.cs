/*
 * Wraps a native device library behind a COM-visible class in which each instance owns at most one
 * native handle, opened by Open, OpenEx or OpenByIndex and released by Close, CloseHandle or
 * Dispose. Device calls such as I2C_SetConfig, SPI_SetConfig and Reset share one pattern: they
 * fail with error code 18 when no handle is open, otherwise they call the matching native
 * function, store its return code in last_err and report success only when that code is zero.
 * GetLastError and GetStrError let callers read and describe the latest code. The _r and _i
 * methods only adapt how parameters are passed or how integers are signed before forwarding. The
 * static constructor fills the public flag fields that callers OR together into config words.
 */
using System;
using System.Runtime.InteropServices;
namespace Talvodex
{
	[Guid("B4577AA4-9A83-4af9-B874-BE4256861122")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ProgId("sub20")]
	[ComVisible(true)]
	public partial class Sub20 : IDisposable
	{
		/// <summary>
		/// Native handle for the open device. It is null when nothing is open, and the guarded
		/// methods check for null before each native call.
		/// </summary>
		private unsafe void* handle;

		/// <summary>
		/// Return code of the latest native call, or 18 or 1 when this class rejects a call itself.
		/// A successful Open does not reset it, so after a successful open it can still hold an
		/// earlier code.
		/// </summary>
		private int last_err;

		/// <summary>
		/// Flag values for the I2C and bit-banged I2C configuration calls. Except for AdcEnable and
		/// AdcRefVcc, all of these fields are mutable statics assigned in the static constructor,
		/// so reassigning one changes every later call that reads it.
		/// </summary>
		public static int I2cGce;

		public static int I2cDisable;

		public static int BB_I2CFastPlus;

		public static int BB_I2CFast;

		public static int BB_I2CStd;

		/// <summary>
		/// SPI flags combine with OR. For example, SpiEnable | SpiCpolFall | SpiSetupSmpl |
		/// SpiMsbFirst | SpiClk_1MHz = 64 | 8 | 4 | 0 | 1 = 77.
		/// </summary>
		public static int SpiCpolRise;

		public static int SpiCpolFall;

		public static int SpiSmplSetup;

		public static int SpiSetupSmpl;

		public static int SpiEnable;

		public static int SpiSlave;

		public static int SpiLsbFirst;

		public static int SpiMsbFirst;

		public static int SpiClk_8MHz;

		public static int SpiClk_4MHz;

		public static int SpiClk_2MHz;

		public static int SpiClk_1MHz;

		public static int SpiClk_500kHz;

		public static int SpiClk_250kHz;

		public static int SpiClk_125kHz;

		/// <summary>
		/// Slave-select mode values. They are separate codes, not bit flags, so only one of them is
		/// passed at a time.
		/// </summary>
		public static int SpiSS_H;

		public static int SpiSS_HL;

		public static int SpiSS_HHL;

		public static int SpiSS_HHHL;

		public static int SpiSS_HHHHL;

		public static int SpiSS_LH;

		public static int SpiSS_LLH;

		public static int SpiSS_LLLH;

		public static int SpiSS_LLLLH;

		public static int SpiSS_LO;

		public static int SpiSS_HiZ;

		public static int SpiSS_HI;

		public static int SpiSS_L;

		/// <summary>
		/// UART flags. For example, RsRxEnable | RsTxEnable | RsChar8 | RsParityNone | RsStop1 =
		/// 128 | 64 | 6 | 0 | 0 = 198. Several of them are zero, so including them leaves the word
		/// unchanged.
		/// </summary>
		public static int RsRxEnable;

		public static int RsTxEnable;

		public static int RsChar5;

		public static int RsChar6;

		public static int RsChar7;

		public static int RsChar8;

		public static int RsChar9;

		public static int RsParityNone;

		public static int RsParityEven;

		public static int RsParityOdd;

		public static int RsStop1;

		public static int RsStop2;

		public static int RsRxBeforeTx;

		public static int RsRxAfterTx;

		/// <summary>
		/// FIFO selection and control flags. SelectI2C and FifoSelectI2C are both set to 16.
		/// </summary>
		public static int FifoSelectSpi;

		public static int FifoSelectUart;

		public static int SelectI2C;

		public static int FifoSelectI2C;

		public static int FifoClear;

		public static int FifoReadFull;

		/// <summary>
		/// Flags for FPWM_Config, each a single bit, so they can be ORed together.
		/// </summary>
		public static int FpwmEnable;

		public static int FpwmEn0;

		public static int FpwmEn1;

		public static int FpwmEn2;

		/// <summary>
		/// AdcEnable and AdcRefVcc are compile-time constants, unlike the other ADC fields, so they
		/// are fixed into calling code and cannot be changed at run time.
		/// </summary>
		public const int AdcEnable = 32768;

		public const int AdcRefVcc = 64;

		public static int AdcRef256;

		public static int AdcS0;

		public static int AdcS1;

		public static int AdcS2;

		public static int AdcS3;

		public static int AdcS4;

		public static int AdcS5;

		public static int AdcS6;

		public static int AdcS7;

		public static int AdcD10_10X;

		public static int AdcD10_200X;

		public static int AdcD32_10X;

		public static int AdcD32_200X;

		public static int AdcD01;

		public static int AdcD21;

		public static int AdcD31;

		public static int AdcD41;

		public static int AdcD51;

		public static int AdcD61;

		public static int AdcD71;

		public static int AdcD02;

		public static int AdcD12;

		public static int AdcD32;

		public static int AdcD42;

		public static int AdcD52;

		public static int Adc1_1V;

		public static int AdcGnd;

		/// <summary>
		/// MDIO operation codes. Mdio22_Write and the Mdio45 methods read these fields at call time
		/// and pass them as the operation argument.
		/// </summary>
		public static int Mdio22Read;

		public static int Mdio22Write;

		public static int Mdio45Addr;

		public static int Mdio45Write;

		public static int Mdio45Pria;

		public static int Mdio45Read;

		public static int MdioCfpMsa;

		/// <summary>
		/// RFFE command codes passed as the Command argument of RFFE_Transfer.
		/// RFFEExtendedRegisterWrite is 0.
		/// </summary>
		public static int RFFERegisterRead;

		public static int RFFERegisterWrite;

		public static int RFFEExtendedRegisterRead;

		public static int RFFEExtendedRegisterWrite;

		public static int RFFEExtendedRegisterReadLong;

		public static int RFFEExtendedRegisterWriteLong;

		public static int RFFERegister0Write;

		public unsafe Sub20()
		{
			// Starts without a handle, so every guarded call returns false with error code 18
			// until one of the Open methods succeeds.
			this.handle = null;
			this.last_err = 0;
		}

		/// <summary>
		/// Closes the current handle before a new open. The handle is cleared only when sub_close
		/// returns zero, and last_err is touched only when a handle existed.
		/// </summary>
		private unsafe void ReleaseHandle()
		{
			void* h;
			int number;
			h = handle;
			if (h != null)
			{
				number = Module1.sub_close(h);
				this.last_err = number;
				if (0 == number)
				{
					this.handle = null;
				}
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool Open(ulong @ref)
		{
			void* h;
			ReleaseHandle();
			// The caller's value is reinterpreted as a native pointer and passed straight to
			// sub_open. The field is then overwritten with the result, whether or not the earlier
			// release succeeded.
			h = Module1.sub_open((void*)@ref);
			this.handle = h;
			if (null == h)
			{
				// A failed open reads the error from the library's global error variable instead
				// of a return code.
				this.last_err = *Module1.__imp_sub_errno;
				return false;
			}
			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool OpenEx(long @ref)
		{
			void* h;
			ReleaseHandle();
			h = Module1.sub_open((void*)@ref);
			this.handle = h;
			if (null == h)
			{
				this.last_err = *Module1.__imp_sub_errno;
				return false;
			}
			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool OpenByIndex(int index)
		{
			void* device;
			void* h;
			int i = 0;
			// The device list is walked by passing null to get the first entry and then each
			// previous entry to get the next. index is zero-based, so index 2 opens the third
			// device found.
			device = Module1.sub_find_devices(null);
			while (null != device)
			{
				if (i == index)
				{
					// The old handle is released only once the requested index is reached, so a
					// bad index leaves any open device in place.
					ReleaseHandle();
					h = Module1.sub_open(device);
					this.handle = h;
					if (null == h)
					{
						this.last_err = *Module1.__imp_sub_errno;
						return false;
					}
					return true;
				}
				i = i + 1;
				device = Module1.sub_find_devices(device);
			}
			// Reached for a negative index or one past the end of the list, for example index 3
			// when only three devices exist. Error code 1 is set without touching the current
			// handle.
			this.last_err = 1;
			return false;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool Close()
		{
			void* h;
			int number;
			// Error code 18 reports that nothing is open. On a close failure the handle is kept,
			// so Close can be retried.
			h = handle;
			if (null == h)
			{
				this.last_err = 18;
				return false;
			}
			number = Module1.sub_close(h);
			this.last_err = number;
			if (0 == number)
			{
				this.handle = null;
			}
			return 0 == number;
		}

		public unsafe string GetStrError(int errnum)
		{
			// Converts the native error text for errnum into a managed string. It works without an
			// open handle.
			return new string(Module1.sub_strerror(errnum));
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool I2C_SetConfig(int SlaveAddress, int flags)
		{
			void* h;
			int number;
			h = handle;
			if (null == h)
			{
				this.last_err = 18;
				return false;
			}
			// Template for the guarded calls below: check the handle, forward the arguments,
			// record the native return code and map zero to true.
			number = Module1.sub_i2c_config(h, SlaveAddress, flags);
			this.last_err = number;
			return 0 == number;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool I2C_Scan_r(ref Array Buffer, ref int SlaveCnt)
		{
			// The _r methods take their arrays and counts by ref for callers that require
			// by-reference arguments, and forward them unchanged to the non-_r method.
			return I2C_Scan(Buffer, ref SlaveCnt);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool I2C_IssueStart()
		{
			void* h;
			int number;
			h = handle;
			if (null == h)
			{
				this.last_err = 18;
				return false;
			}
			number = Module1.sub_i2c_start(h);
			this.last_err = number;
			return 0 == number;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool I2C_IssueStop()
		{
			void* h;
			int number;
			h = handle;
			if (null == h)
			{
				this.last_err = 18;
				return false;
			}
			number = Module1.sub_i2c_stop(h);
			this.last_err = number;
			return 0 == number;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool I2C_Read_r(int SlaveAddress, int MemoryAddress, int MemoryAddressSize, ref Array Buffer)
		{
			return I2C_Read(SlaveAddress, MemoryAddress, MemoryAddressSize, Buffer);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool I2C_Transfer_r(int SlaveAddress, Array WriteBuffer, ref Array ReadBuffer)
		{
			return I2C_Transfer(SlaveAddress, WriteBuffer, ReadBuffer);
		}

		public unsafe int I2C_GetStatus()
		{
			// Reads a library-wide status variable, not one tied to this handle. It neither checks
			// for an open device nor updates last_err.
			return *Module1.__imp_sub_i2c_status;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool I2C_BB_SetConfig(int Mode, int Stretch_ms)
		{
			void* h;
			int number;
			h = handle;
			if (null == h)
			{
				this.last_err = 18;
				return false;
			}
			number = Module1.sub_bb_i2c_config(h, Mode, Stretch_ms);
			this.last_err = number;
			return 0 == number;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool I2C_BB_Scan_r(int Channel, ref Array Buffer, ref int SlaveCnt)
		{
			return I2C_BB_Scan(Channel, Buffer, ref SlaveCnt);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool I2C_BB_Read_r(int Channel, int SlaveAddress, int MemoryAddress, int MemoryAddressSize, ref Array Buffer)
		{
			return I2C_BB_Read(Channel, SlaveAddress, MemoryAddress, MemoryAddressSize, Buffer);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool GPIO_SetWdt(uint Timeout_ms, uint DirConfig, uint OutConfig)
		{
			void* h;
			int number;
			h = handle;
			if (null == h)
			{
				this.last_err = 18;
				return false;
			}
			// The unsigned arguments are cast to int without a check, so a value such as
			// 4294967295 reaches the native call as -1 with the same bit pattern.
			number = Module1.sub_gpio_wdt_set(h, (int)Timeout_ms, (int)DirConfig, (int)OutConfig);
			this.last_err = number;
			return 0 == number;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool GPIO_SetConfig_i(int config, int mask)
		{
			// The _i methods reinterpret the signed bits as unsigned. For example, a mask of -1
			// becomes 0xFFFFFFFF, selecting every bit.
			return GPIO_SetConfig((uint)config, (uint)mask);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool GPIO_Write_i(int value, int mask)
		{
			return GPIO_Write((uint)value, (uint)mask);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool GPIOB_GetConfig_i(ref int config)
		{
			// The output is written back even when GPIOB_GetConfig fails, in which case it is
			// whatever that call left in value, starting from zero.
			uint value = 0;
			bool result = GPIOB_GetConfig(ref value);
			config = (int)value;
			return result;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool GPIOB_SetConfig_i(int config, int mask)
		{
			return GPIOB_SetConfig((uint)config, (uint)mask);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool GPIOB_Write_i(int value, int mask)
		{
			return GPIOB_Write((uint)value, (uint)mask);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool SPI_SetConfig(int config)
		{
			void* h;
			int number;
			h = handle;
			if (null == h)
			{
				this.last_err = 18;
				return false;
			}
			// Only the configuration word is sent. The third native argument is passed as null.
			number = Module1.sub_spi_config(h, config, null);
			this.last_err = number;
			return 0 == number;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool SPI_Read_r(ref Array Buffer, int ss_pin, int ss_mode)
		{
			return SPI_Read(Buffer, ss_pin, ss_mode);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool SPI_Transfer_r(ref Array Buffer, int ss_pin, int ss_mode)
		{
			return SPI_Transfer(Buffer, ss_pin, ss_mode);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool SPI_Transfer_Ess(Array Buffer, string ss_mode)
		{
			// The Ess variants differ only in the two flags passed to SPI_Transfer_EssEx: both
			// true here, the first only for SPI_Write_Ess, and the second only for SPI_Read_Ess.
			return SPI_Transfer_EssEx(Buffer, ss_mode, true, true);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool SPI_Transfer_Ess_r(ref Array Buffer, string ss_mode)
		{
			return SPI_Transfer_EssEx(Buffer, ss_mode, true, true);
		}

		public int SPI_LowSpeedClk(int ClkFreq)
		{
			// Division binds before the AND, so the result is ((1000000 / ClkFreq) & 254) << 7 |
			// 131. For example, 10000 gives 100, then 12800, then 12931. An odd quotient drops its
			// low bit (30000 gives 33, then 32), and only bits 1 to 7 of the quotient survive. A
			// ClkFreq of zero throws DivideByZeroException.
			return (int)(1000000u / (uint)ClkFreq & 254u) << 7 | 131;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool SPI_Write_Ess(Array Buffer, string ss_mode)
		{
			return SPI_Transfer_EssEx(Buffer, ss_mode, true, false);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool SPI_Read_Ess(Array Buffer, string ss_mode)
		{
			return SPI_Transfer_EssEx(Buffer, ss_mode, false, true);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool SPI_Read_Ess_r(ref Array Buffer, string ss_mode)
		{
			return SPI_Transfer_EssEx(Buffer, ss_mode, false, true);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool SDIO_Transfer_r(ref Array OutBuffer, ref Array InBuffer, int ss_pin, int ss_mode)
		{
			return SDIO_Transfer(OutBuffer, InBuffer, ss_pin, ss_mode);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool RS_SetConfig(int config, int baudrate)
		{
			void* h;
			int number;
			h = handle;
			if (null == h)
			{
				this.last_err = 18;
				return false;
			}
			number = Module1.sub_rs_set_config(h, config, baudrate);
			this.last_err = number;
			return 0 == number;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool RS_SetTiming(int flags, int tx_space_us, int rx_msg_us, int rx_byte_us)
		{
			void* h;
			int number;
			h = handle;
			if (null == h)
			{
				this.last_err = 18;
				return false;
			}
			number = Module1.sub_rs_timing(h, flags, tx_space_us, rx_msg_us, rx_byte_us);
			this.last_err = number;
			return 0 == number;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool RS_Read_r(ref Array Buffer, ref int Transferred)
		{
			return RS_Read(Buffer, ref Transferred);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool RS_Transfer_r(Array OutBuffer, ref Array InBuffer, ref int Transferred)
		{
			return RS_Transfer(OutBuffer, InBuffer, ref Transferred);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool FIFO_SetConfig(int config)
		{
			void* h;
			int number;
			h = handle;
			if (null == h)
			{
				this.last_err = 18;
				return false;
			}
			number = Module1.sub_fifo_config(h, config);
			this.last_err = number;
			return 0 == number;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool FIFO_Read_r(ref Array Buffer, int Timeout_ms, ref int Transferred)
		{
			return FIFO_Read(Buffer, Timeout_ms, ref Transferred);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool FPWM_Config(float Freq, int flags)
		{
			void* h;
			int number;
			h = handle;
			if (null == h)
			{
				this.last_err = 18;
				return false;
			}
			number = Module1.sub_fpwm_config(h, Freq, flags);
			this.last_err = number;
			return 0 == number;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool FPWM_SetConfig(float Freq, int Flags)
		{
			// Another name for FPWM_Config with identical arguments.
			return FPWM_Config(Freq, Flags);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool FPWM_SetDutyCycle(int OutputIndex, float DutyCycle)
		{
			void* h;
			int number;
			h = handle;
			if (null == h)
			{
				this.last_err = 18;
				return false;
			}
			number = Module1.sub_fpwm_set(h, OutputIndex, DutyCycle);
			this.last_err = number;
			return 0 == number;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool ADC_SetConfig(int flags)
		{
			void* h;
			int number;
			h = handle;
			if (null == h)
			{
				this.last_err = 18;
				return false;
			}
			number = Module1.sub_adc_config(h, flags);
			this.last_err = number;
			return 0 == number;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool ADC_Read_r(ref Array data, Array mux)
		{
			return ADC_Read(data, mux);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool MdioTransferEx_r(int Channel, ref Array Frames)
		{
			return MdioTransferEx(Channel, Frames);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool Mdio22_Write(int PhyAddr, int RegAddr, int Data)
		{
			void* h;
			int number;
			h = handle;
			if (null == h)
			{
				this.last_err = 18;
				return false;
			}
			// The operation comes from the static Mdio22Write field (129). The trailing null means
			// no result location is passed for this write.
			number = Module1.sub_mdio22(h, Mdio22Write, PhyAddr, RegAddr, Data, null);
			this.last_err = number;
			return 0 == number;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool Mdio45_Address(int PortAddr, int DevAddr, int Address)
		{
			void* h;
			int number;
			h = handle;
			if (null == h)
			{
				this.last_err = 18;
				return false;
			}
			// Mdio45_Address and Mdio45_Write differ only in the operation field passed,
			// Mdio45Addr (0) or Mdio45Write (1). The third value is sent as address or data
			// accordingly.
			number = Module1.sub_mdio45(h, Mdio45Addr, PortAddr, DevAddr, Address, null);
			this.last_err = number;
			return 0 == number;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool Mdio45_Write(int PortAddr, int DevAddr, int Data)
		{
			void* h;
			int number;
			h = handle;
			if (null == h)
			{
				this.last_err = 18;
				return false;
			}
			number = Module1.sub_mdio45(h, Mdio45Write, PortAddr, DevAddr, Data, null);
			this.last_err = number;
			return 0 == number;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool RFFE_Transfer_r(int SlaveAddress, int Command, int RegisterAddress, ref Array Buffer, ref int ParityStatus)
		{
			return RFFE_Transfer(SlaveAddress, Command, RegisterAddress, Buffer, ref ParityStatus);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool RFFE_ExtendedRegisterWrite(int SlaveAddress, int RegisterAddress, Array Data)
		{
			// The parity result of a write is received into a local and discarded, so callers
			// cannot see it.
			int parity = 0;
			return RFFE_Transfer(SlaveAddress, RFFEExtendedRegisterWrite, RegisterAddress, Data, ref parity);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool RFFE_ExtendedRegisterRead(int SlaveAddress, int RegisterAddress, Array Data, ref int ParityStatus)
		{
			return RFFE_Transfer(SlaveAddress, RFFEExtendedRegisterRead, RegisterAddress, Data, ref ParityStatus);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool RFFE_ExtendedRegisterRead_r(int SlaveAddress, int RegisterAddress, ref Array Data, ref int ParityStatus)
		{
			return RFFE_Transfer(SlaveAddress, RFFEExtendedRegisterRead, RegisterAddress, Data, ref ParityStatus);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool RFFE_ExtendedRegisterWriteLong(int SlaveAddress, int RegisterAddress, Array Data)
		{
			int parity = 0;
			return RFFE_Transfer(SlaveAddress, RFFEExtendedRegisterWriteLong, RegisterAddress, Data, ref parity);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool RFFE_ExtendedRegisterReadLong(int SlaveAddress, int RegisterAddress, Array Data, ref int ParityStatus)
		{
			return RFFE_Transfer(SlaveAddress, RFFEExtendedRegisterReadLong, RegisterAddress, Data, ref ParityStatus);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool RFFE_ExtendedRegisterReadLong_r(int SlaveAddress, int RegisterAddress, ref Array Data, ref int ParityStatus)
		{
			return RFFE_Transfer(SlaveAddress, RFFEExtendedRegisterReadLong, RegisterAddress, Data, ref ParityStatus);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool PWM_SetConfig(int Resolution_us, int Limit)
		{
			void* h;
			int number;
			h = handle;
			if (null == h)
			{
				this.last_err = 18;
				return false;
			}
			number = Module1.sub_pwm_config(h, Resolution_us, Limit);
			this.last_err = number;
			return 0 == number;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool PWM_SetDutyCycle(int OutputIndex, int DutyCycle)
		{
			void* h;
			int number;
			h = handle;
			if (null == h)
			{
				this.last_err = 18;
				return false;
			}
			number = Module1.sub_pwm_set(h, OutputIndex, DutyCycle);
			this.last_err = number;
			return 0 == number;
		}

		public int GetLastError()
		{
			// Returns the code stored by the latest call that updated last_err. Calls that do not
			// touch the field, such as I2C_GetStatus and GetHandle, leave it unchanged.
			return this.last_err;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool Edge_SetConfig(uint Config)
		{
			void* h;
			int number;
			h = handle;
			if (null == h)
			{
				this.last_err = 18;
				return false;
			}
			// Convert.ToInt32 is a checked conversion: values above int.MaxValue throw
			// OverflowException instead of wrapping as in GPIO_SetWdt. The null is passed as the
			// third native argument.
			number = Module1.sub_edge_config(h, Convert.ToInt32(Config), null);
			this.last_err = number;
			return 0 == number;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool GetHandle(ref ulong Handle)
		{
			// Exposes the raw pointer value and always returns true. With no device open it
			// reports 0.
			Handle = (ulong)handle;
			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool CloseHandle(ulong Handle)
		{
			// Closes any nonzero handle, not only this instance's. The own field is cleared only
			// when the close succeeds and the value matches it, and a zero handle is rejected with
			// 18.
			if (Handle != 0)
			{
				this.last_err = Module1.sub_close((void*)Handle);
				if (0 == this.last_err && (void*)Handle == handle)
				{
					this.handle = null;
				}
			}
			else
			{
				this.last_err = 18;
			}
			return 0 == this.last_err;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool Edge_SetConfig_i(int Config)
		{
			// A negative Config becomes a large unsigned value. For example, -1 becomes
			// 4294967295, which makes Edge_SetConfig throw OverflowException.
			return Edge_SetConfig((uint)Config);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool GetHandle_i(ref long Handle)
		{
			// Signed counterpart of GetHandle, for callers that use long.
			Handle = (long)handle;
			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool CloseHandle_i(long Handle)
		{
			// Same logic as CloseHandle for a signed handle value.
			if (Handle != 0L)
			{
				this.last_err = Module1.sub_close((void*)Handle);
				if (0 == this.last_err && (void*)Handle == handle)
				{
					this.handle = null;
				}
			}
			else
			{
				this.last_err = 18;
			}
			return 0 == this.last_err;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool I2C_HS_ReadWrite_r(int MasterCode, ref Array Descriptors)
		{
			return I2C_HS_ReadWrite(MasterCode, Descriptors);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool USB_Transaction_r(Array OutData, ref Array InData, int Timeout, ref int Received)
		{
			return USB_Transaction(OutData, InData, Timeout, ref Received);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool EEP_Read_r(int Address, ref Array Buffer)
		{
			return EEP_Read(Address, Buffer);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool Reset()
		{
			void* h;
			int number;
			h = handle;
			if (null == h)
			{
				this.last_err = 18;
				return false;
			}
			number = Module1.sub_reset(h);
			this.last_err = number;
			return 0 == number;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool Sequence_r(string SeqStr, ref Array Buffer, ref int BytesInBuffer)
		{
			return Sequence(SeqStr, Buffer, ref BytesInBuffer);
		}

		/// <summary>
		/// Releases the handle only when called with disposing true. On a failed close the handle
		/// stays set and the failure code is kept in last_err.
		/// </summary>
		protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			void* h;
			int number;
			if (disposing)
			{
				h = handle;
				if (null != h)
				{
					number = Module1.sub_close(h);
					this.last_err = number;
					if (0 == number)
					{
						this.handle = null;
					}
				}
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			// Finalization is suppressed once Dispose has run, so the object is not queued for a
			// finalizer after an explicit dispose.
			GC.SuppressFinalize(this);
		}

		static Sub20()
		{
			// Runs once before first use of the class and assigns every mutable flag field. Values
			// repeat across groups, such as 128 for RFFERegister0Write and MdioCfpMsa, so a flag
			// is only meaningful with the method it belongs to.
			Sub20.RFFERegister0Write = 128;
			Sub20.RFFEExtendedRegisterWriteLong = 48;
			Sub20.RFFEExtendedRegisterReadLong = 56;
			Sub20.RFFEExtendedRegisterWrite = 0;
			Sub20.RFFEExtendedRegisterRead = 32;
			Sub20.RFFERegisterWrite = 64;
			Sub20.RFFERegisterRead = 96;
			Sub20.MdioCfpMsa = 128;
			Sub20.Mdio45Read = 3;
			Sub20.Mdio45Pria = 2;
			Sub20.Mdio45Write = 1;
			Sub20.Mdio45Addr = 0;
			Sub20.Mdio22Write = 129;
			Sub20.Mdio22Read = 130;
			Sub20.AdcRef256 = 192;
			Sub20.FpwmEn2 = 2048;
			Sub20.FpwmEn1 = 8192;
			Sub20.FpwmEn0 = 32768;
			Sub20.FpwmEnable = 1;
			Sub20.FifoReadFull = 512;
			Sub20.FifoClear = 256;
			Sub20.FifoSelectI2C = 16;
			Sub20.SelectI2C = 16;
			Sub20.FifoSelectUart = 2;
			Sub20.FifoSelectSpi = 1;
			Sub20.RsRxAfterTx = 2;
			Sub20.RsRxBeforeTx = 1;
			Sub20.RsStop2 = 8;
			Sub20.RsStop1 = 0;
			Sub20.RsParityOdd = 48;
			Sub20.RsParityEven = 32;
			Sub20.RsParityNone = 0;
			Sub20.RsChar9 = 7;
			Sub20.RsChar8 = 6;
			Sub20.RsChar7 = 4;
			Sub20.RsChar6 = 2;
			Sub20.RsChar5 = 0;
			Sub20.RsTxEnable = 64;
			Sub20.RsRxEnable = 128;
			Sub20.SpiSS_L = 7;
			Sub20.SpiSS_HI = 13;
			Sub20.SpiSS_HiZ = 8;
			Sub20.SpiSS_LO = 5;
			Sub20.SpiSS_LLLLH = 4;
			Sub20.SpiSS_LLLH = 3;
			Sub20.SpiSS_LLH = 2;
			Sub20.SpiSS_LH = 1;
			Sub20.SpiSS_HHHHL = 12;
			Sub20.SpiSS_HHHL = 11;
			Sub20.SpiSS_HHL = 10;
			Sub20.SpiSS_HL = 9;
			Sub20.SpiSS_H = 15;
			Sub20.SpiClk_125kHz = 3;
			Sub20.SpiClk_250kHz = 2;
			Sub20.SpiClk_500kHz = 130;
			Sub20.SpiClk_1MHz = 1;
			Sub20.SpiClk_2MHz = 129;
			Sub20.SpiClk_4MHz = 0;
			Sub20.SpiClk_8MHz = 128;
			Sub20.SpiMsbFirst = 0;
			Sub20.SpiLsbFirst = 32;
			Sub20.SpiSlave = 16;
			Sub20.SpiEnable = 64;
			Sub20.SpiSetupSmpl = 4;
			Sub20.SpiSmplSetup = 0;
			Sub20.SpiCpolFall = 8;
			Sub20.SpiCpolRise = 0;
			Sub20.BB_I2CStd = 3;
			Sub20.BB_I2CFast = 1;
			Sub20.BB_I2CFastPlus = 0;
			Sub20.I2cDisable = 2;
			Sub20.I2cGce = 1;
			Sub20.AdcS0 = 0;
			Sub20.AdcS1 = 1;
			Sub20.AdcS2 = 2;
			Sub20.AdcS3 = 3;
			Sub20.AdcS4 = 4;
			Sub20.AdcS5 = 5;
			Sub20.AdcS6 = 6;
			Sub20.AdcS7 = 7;
			Sub20.AdcD10_10X = 9;
			Sub20.AdcD10_200X = 11;
			Sub20.AdcD32_10X = 13;
			Sub20.AdcD32_200X = 15;
			Sub20.AdcD01 = 16;
			Sub20.AdcD21 = 18;
			Sub20.AdcD31 = 19;
			Sub20.AdcD41 = 20;
			Sub20.AdcD51 = 21;
			Sub20.AdcD61 = 22;
			Sub20.AdcD71 = 23;
			Sub20.AdcD02 = 24;
			Sub20.AdcD12 = 25;
			Sub20.AdcD32 = 27;
			Sub20.AdcD42 = 28;
			Sub20.AdcD52 = 29;
			Sub20.Adc1_1V = 30;
			Sub20.AdcGnd = 31;
		}
	}
}
