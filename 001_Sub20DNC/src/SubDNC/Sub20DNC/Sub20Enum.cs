/*
 * Exposes a native device library to COM and .NET callers through two classes. Sub20Enum passes a
 * caller-held value to Module1.sub_find_devices and returns the result, which has the same type
 * that Sub20.Open accepts. Sub20 opens that value into one native handle, and each configuration
 * or transfer method passes the handle to the matching Module1 function. While the handle is null,
 * those methods fail with error 18; otherwise they store the native return code in last_err and
 * return true only when it is zero. Open or OpenEx sets the handle, and Close, CloseHandle or
 * Dispose clears it once the native close returns zero.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace Talvodex
{
	/// <summary>
	/// Keeps no fields, so every call goes straight to Module1, any instance behaves the same as
	/// another, and disposing one releases nothing.
	/// </summary>
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ProgId("sub20enum")]
	[Guid("A202F120-6F10-4a9c-949B-2288B374CDEB")]
	public class Sub20Enum : IDisposable
	{

		public Sub20Enum()
		{
		}

		private void OnFinalize()
		{
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool SetDebugLevel(int level)
		{
			// The native result counts as success only when it is exactly zero; any other code is
			// reduced to false and is not kept anywhere.
			return Module1.sub_set_debug_level(level) == 0;
		}

		unsafe public UInt64 GetNext(UInt64 Ref)
		{
			// Returns the native result unchanged. Because the class keeps no enumeration state,
			// the caller must carry the returned value into the next call and can also pass it to
			// Sub20.Open.
			return Module1.sub_find_devices(Ref);
		}

		unsafe public Int64 GetNextEx(Int64 Ref)
		{
			// Same call as GetNext, but with a signed 64-bit value so the result pairs with
			// Sub20.OpenEx.
			return Module1.sub_find_devices(Ref);
		}

		/// <summary>
		/// Has no work because the class owns no native resource, so both Dispose overloads return
		/// without effect.
		/// </summary>
		protected virtual void Dispose ([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
		}

		public void Dispose()
		{
			Dispose (true);
			GC.SuppressFinalize(this);
		}
	}


	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ProgId("sub20")]
	[Guid("B4577AA4-9A83-4af9-B874-BE4256861122")]
	public partial class Sub20 : IDisposable
	{
		/// <summary>
		/// Native handle for the opened device; null means closed. Every handle-based method reads
		/// it into a local before testing it.
		/// </summary>
		private unsafe void* handle;

		/// <summary>
		/// Result of the most recent handle-based native call, or 18 when a call was refused for
		/// lack of a handle. GetLastError reports it and GetStrError can turn it into text.
		/// </summary>
		private Int32 last_err;

		/// <summary>
		/// A new instance starts closed, so any device call before Open fails with error 18.
		/// </summary>
		unsafe public Sub20()
		{
			this.handle = null;
			this.last_err = 0;
		}

		/// <summary>
		/// Fills every public option field once, before the type is first used. Because these
		/// fields are static and not readonly, a caller who assigns one changes it for all
		/// instances, and the MDIO methods read Mdio22Write, Mdio45Addr and Mdio45Write at call
		/// time.
		/// </summary>
		static Sub20()
		{
			I2cGce = 1;
			I2cDisable = 2;
			BB_I2CFastPlus = 0;
			BB_I2CFast = 1;
			BB_I2CStd = 3;
			SpiCpolRise = 0;
			SpiCpolFall = 8;
			SpiSmplSetup = 0;
			SpiSetupSmpl = 4;
			SpiEnable = 64;
			SpiSlave = 16;
			SpiLsbFirst = 32;
			SpiMsbFirst = 0;
			SpiClk_8MHz = 128;
			SpiClk_4MHz = 0;
			SpiClk_2MHz = 129;
			SpiClk_1MHz = 1;
			SpiClk_500kHz = 130;
			SpiClk_250kHz = 2;
			SpiClk_125kHz = 3;
			SpiSS_H = 15;
			SpiSS_HL = 9;
			SpiSS_HHL = 10;
			SpiSS_HHHL = 11;
			SpiSS_HHHHL = 12;
			SpiSS_LH = 1;
			SpiSS_LLH = 2;
			SpiSS_LLLH = 3;
			SpiSS_LLLLH = 4;
			SpiSS_LO = 5;
			SpiSS_HiZ = 8;
			SpiSS_HI = 13;
			SpiSS_L = 7;
			RsRxEnable = 128;
			RsTxEnable = 64;
			RsChar5 = 0;
			RsChar6 = 2;
			RsChar7 = 4;
			RsChar8 = 6;
			RsChar9 = 7;
			RsParityNone = 0;
			RsParityEven = 32;
			RsParityOdd = 48;
			RsStop1 = 0;
			RsStop2 = 8;
			RsRxBeforeTx = 1;
			RsRxAfterTx = 2;
			FifoSelectSpi = 1;
			FifoSelectUart = 2;
			SelectI2C = 16;
			FifoSelectI2C = 16;
			FifoClear = 256;
			FifoReadFull = 512;
			FpwmEnable = 1;
			FpwmEn0 = 32768;
			FpwmEn1 = 8192;
			FpwmEn2 = 2048;
			AdcRef256 = 192;
			AdcS0 = 0;
			AdcS1 = 1;
			AdcS2 = 2;
			AdcS3 = 3;
			AdcS4 = 4;
			AdcS5 = 5;
			AdcS6 = 6;
			AdcS7 = 7;
			AdcD10_10X = 9;
			AdcD10_200X = 11;
			AdcD32_10X = 13;
			AdcD32_200X = 15;
			AdcD01 = 16;
			AdcD21 = 18;
			AdcD31 = 19;
			AdcD41 = 20;
			AdcD51 = 21;
			AdcD61 = 22;
			AdcD71 = 23;
			AdcD02 = 24;
			AdcD12 = 25;
			AdcD32 = 27;
			AdcD42 = 28;
			AdcD52 = 29;
			Adc1_1V = 30;
			AdcGnd = 31;
			Mdio22Read = 130;
			Mdio22Write = 129;
			Mdio45Addr = 0;
			Mdio45Write = 1;
			Mdio45Pria = 2;
			Mdio45Read = 3;
			MdioCfpMsa = 128;
		}

		/// <summary>
		/// Closes the current handle before Open or OpenEx replaces it. The handle is cleared only
		/// when sub_close returns zero, and the close result is left in last_err.
		/// </summary>
		private unsafe void ReleaseHandle()
		{
			void* VHandle;
			Int32 VRet;

			VHandle = handle;

			if (VHandle != null)
			{
				VRet = Module1.sub_close(VHandle);
				last_err = VRet;
				if (0 == VRet)
				{
					handle = null;
				}
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		unsafe public Boolean Open(UInt64 @ref)
		{
			void* VResult;

			ReleaseHandle();
			VResult = (void*)Module1.sub_open(@ref);
			handle = VResult;
			
			if (VResult == null)
			{
				last_err = *Module1.__imp_sub_errno;
				return false;
			}
			else
				return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		unsafe public Boolean OpenEx(Int64 @ref)
		{
			void* VResult;

			ReleaseHandle();
			VResult = (void*)Module1.sub_open(@ref);
			handle = VResult;
			
			if (VResult == null)
			{
				last_err = *Module1.__imp_sub_errno;
				return false;
			}
			else
				return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		unsafe public Boolean Close()
		{
			void* VHandle;
			Int32 VRet;

			VHandle = handle;
			if (VHandle == null)
			{
				// Error 18 is the code every handle-based method records when no device is open,
				// before any native call is made.
				last_err = 18;
				return false;
			}

			VRet = Module1.sub_close(VHandle);
			last_err = VRet;

			if (0 == VRet)
			{
				handle = null;
				return true;
			}
			else
				return false;
		}

		unsafe public string GetStrError(Int32 errnum)
		{
			// Copies the native message into a new managed string. It needs no open handle and
			// does not touch last_err, so it can be called after a failure with GetLastError's
			// value.
			return new string(Module1.sub_strerror(errnum));
		}

		[return: MarshalAs(UnmanagedType.U1)]
		unsafe public Boolean I2C_SetConfig(Int32 SlaveAddress, Int32 flags)
		{
			void* VHandle;
			Int32 VRet;

			VHandle = handle;
			if (VHandle == null)
			{
				last_err = 18;
				return false;
			}

			VRet = Module1.sub_i2c_config(VHandle, SlaveAddress, flags);
			last_err = VRet;

			if (0 == VRet)
				return true;
			else
				return false;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public Boolean I2C_Scan_r(ref System.Array Buffer, ref Int32 SlaveCnt)
		{
			// The _r wrappers take arrays by ref and forward them unchanged without reassigning
			// them, so the caller's variable still refers to the same array that the inner call
			// filled.
			return I2C_Scan(Buffer, ref SlaveCnt);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		unsafe public Boolean I2C_IssueStart()
		{
			void* VHandle;
			Int32 VRet;

			VHandle = handle;
			if (VHandle == null)
			{
				last_err = 18;
				return false;
			}

			VRet = Module1.sub_i2c_start(VHandle);
			last_err = VRet;

			if (0 == VRet)
				return true;
			else
				return false;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		unsafe public Boolean I2C_IssueStop()
		{
			void* VHandle;
			Int32 VRet;

			VHandle = handle;
			if (VHandle == null)
			{
				last_err = 18;
				return false;
			}
            

			VRet = Module1.sub_i2c_stop(VHandle);
			last_err = VRet;

			if (0 == VRet)
				return true;
			else
				return false;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public Boolean I2C_Read_r(Int32 SlaveAddress, Int32 MemoryAddress, Int32 MemoryAddressSize, ref System.Array Buffer)
		{
			return I2C_Read(SlaveAddress, MemoryAddress, MemoryAddressSize, Buffer);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public Boolean I2C_Transfer_r(Int32 SlaveAddress, System.Array WriteBuffer, ref System.Array ReadBuffer)
		{
			return I2C_Transfer(SlaveAddress, WriteBuffer, ReadBuffer);
		}

		unsafe public Int32 I2C_GetStatus()
		{
			// Reads a library-wide status value through a pointer. It checks no handle and leaves
			// last_err alone, so it reflects whatever the native side last stored there.
			return *Module1.__imp_sub_i2c_status;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		unsafe public Boolean I2C_BB_SetConfig(Int32 Mode, Int32 Stretch_ms)
		{
			void* VHandle;
			Int32 VRet;

			VHandle = handle;
			if (VHandle == null)
			{
				last_err = 18;
				return false;
			}

			VRet = Module1.sub_bb_i2c_config(VHandle, Mode, Stretch_ms);
			last_err = VRet;

			if (0 == VRet)
				return true;
			else
				return false;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public Boolean I2C_BB_Scan_r(Int32 Channel, ref System.Array Buffer, ref Int32 SlaveCnt)
		{
			return I2C_BB_Scan(Channel, Buffer, ref SlaveCnt);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public Boolean I2C_BB_Read_r(Int32 Channel, Int32 SlaveAddress, Int32 MemoryAddress, Int32 MemoryAddressSize, ref System.Array Buffer)
		{
			return I2C_BB_Read(Channel, SlaveAddress, MemoryAddress, MemoryAddressSize, Buffer);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public Boolean GPIO_SetConfig_i(Int32 config, Int32 mask)
		{
			// The Int32 to UInt32 casts keep the bit pattern in the default unchecked context, so
			// -1 reaches GPIO_SetConfig as 0xFFFFFFFF.
			return GPIO_SetConfig((UInt32)config, (UInt32)mask);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public Boolean GPIO_Write_i(Int32 value, Int32 mask)
		{
			return GPIO_Write((UInt32)value, (UInt32)mask);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public Boolean GPIOB_GetConfig_i(ref Int32 config)
		{
			UInt32 VConfig = 0x0;
			Boolean VResult;

			// VConfig starts at zero, and config is overwritten with it whatever VResult is, so
			// callers should check the return value before trusting config.
			VResult = GPIOB_GetConfig(ref VConfig);
			config = (Int32)VConfig;
			return VResult;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public Boolean GPIOB_SetConfig_i(Int32 config, Int32 mask)
		{
			return GPIOB_SetConfig ((UInt32)config, (UInt32)mask);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public Boolean GPIOB_Write_i(Int32 value, Int32 mask)
		{
			return GPIOB_Write((UInt32)value, (UInt32)mask);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		unsafe public Boolean SPI_SetConfig(Int32 config)
		{
			void* VHandle;
			Int32 VRet;

			VHandle = handle;
			if (VHandle == null)
			{
				last_err = 18;
				return false;
			}

			VRet = Module1.sub_spi_config(VHandle, config, null);
			last_err = VRet;

			if (0 == VRet)
				return true;
			else
				return false;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public Boolean SPI_Read_r(ref System.Array Buffer, Int32 ss_pin, Int32 ss_mode)
		{
			return SPI_Read(Buffer, ss_pin, ss_mode);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public Boolean SPI_Transfer_r(ref System.Array Buffer, Int32 ss_pin, Int32 ss_mode)
		{
			return SPI_Transfer(Buffer, ss_pin, ss_mode);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public Boolean SPI_Transfer_Ess(System.Array Buffer, String ss_mode)
		{
			// The Ess wrappers differ only in the two bool arguments: (true,true) for both
			// transfer forms, (true,false) for SPI_Write_Ess and (false,true) for both read forms.
			return SPI_Transfer_EssEx (Buffer, ss_mode, true, true);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool SPI_Transfer_Ess_r(ref System.Array Buffer, string ss_mode)
		{
			return SPI_Transfer_EssEx(Buffer, ss_mode, true, true);
		}

		public Int32 SPI_LowSpeedClk(Int32 ClkFreq)
		{
			// Divides 1000000 by ClkFreq, keeps bits 1 to 7 of the quotient, shifts them left by 7
			// and ORs in 131. Example: 10000 gives 100, 100<<7 is 12800, and 12800|131 is 12931.
			// For 3000 the quotient is 333, which masks to 76, so odd and larger quotients lose
			// bits. Zero throws DivideByZeroException, and a negative value becomes a huge UInt32
			// with quotient 0, giving 131.
			return ((Int32) (1000000u / ((UInt32)ClkFreq)) & 254) << 7 | 131;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public Boolean SPI_Write_Ess(System.Array Buffer, String ss_mode)
		{
			return SPI_Transfer_EssEx(Buffer, ss_mode, true, false);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public Boolean SPI_Read_Ess(System.Array Buffer, String ss_mode)
		{
			return SPI_Transfer_EssEx(Buffer, ss_mode, false, true);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public Boolean SPI_Read_Ess_r(ref System.Array Buffer, String ss_mode)
		{
			return SPI_Transfer_EssEx(Buffer, ss_mode, false, true);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public Boolean SDIO_Transfer_r(ref System.Array OutBuffer, ref System.Array InBuffer, Int32 ss_pin, Int32 ss_mode)
		{
			return SDIO_Transfer(OutBuffer, InBuffer, ss_pin, ss_mode);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		unsafe public Boolean RS_SetConfig(Int32 config, Int32 baudrate)
		{
			void* VHandle;
			Int32 VRet;

			VHandle = handle;
			if (VHandle == null)
			{
				last_err = 18;
				return false;
			}

			VRet = Module1.sub_rs_set_config(VHandle, config, baudrate);
			last_err = VRet;

			if (0 == VRet)
				return true;
			else
				return false;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		unsafe public Boolean RS_SetTiming(Int32 flags, Int32 tx_space_us, Int32 rx_msg_us, Int32 rx_byte_us)
		{
			void* VHandle;
			Int32 VRet;

			VHandle = handle;
			if (VHandle == null)
			{
				last_err = 18;
				return false;
			}

			VRet = Module1.sub_rs_timing(VHandle, flags, tx_space_us, rx_msg_us, rx_byte_us);
			last_err = VRet;

			if (0 == VRet)
				return true;
			else
				return false;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public Boolean RS_Read_r(ref System.Array Buffer, ref Int32 Transferred)
		{
			return RS_Read(Buffer, ref Transferred);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public Boolean RS_Transfer_r(System.Array OutBuffer, ref System.Array InBuffer, ref Int32 Transferred)
		{
			return RS_Transfer(OutBuffer, InBuffer, ref Transferred);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		unsafe public Boolean FIFO_SetConfig(Int32 config)
		{
			void* VHandle;
			Int32 VRet;

			VHandle = handle;
			if (VHandle == null)
			{
				last_err = 18;
				return false;
			}

			VRet = Module1.sub_fifo_config(VHandle, config);
			last_err = VRet;

			if (0 == VRet)
				return true;
			else
				return false;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public Boolean FIFO_Read_r(ref System.Array Buffer, Int32 Timeout_ms, ref Int32 Transferred)
		{
			return FIFO_Read(Buffer, Timeout_ms, ref Transferred);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		unsafe public Boolean FPWM_Config(Single Freq, Int32 flags)
		{
			void* VHandle;
			Int32 VRet;

			VHandle = handle;
			if (VHandle == null)
			{
				last_err = 18;
				return false;
			}

			VRet = Module1.sub_fpwm_config(VHandle, Freq, flags);
			last_err = VRet;
			if (0 == VRet)
				return true;
			else
				return false;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public Boolean FPWM_SetConfig(Single Freq, Int32 Flags)
		{
			// Alias of FPWM_Config with identical behavior, including last_err handling.
			return FPWM_Config(Freq, Flags);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		unsafe public Boolean FPWM_SetDutyCycle(Int32 OutputIndex, Single DutyCycle)
		{
			void* VHandle;
			Int32 VRet;

			VHandle = handle;
			if (VHandle == null)
			{
				last_err = 18;
				return false;
			}

			VRet = Module1.sub_fpwm_set(VHandle, OutputIndex, DutyCycle);
			last_err = VRet;

			if (0 == VRet)
				return true;
			else
				return false;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		unsafe public Boolean ADC_SetConfig(Int32 flags)
		{
			void* VHandle;
			Int32 VRet;

			VHandle = handle;
			if (VHandle == null)
			{
				last_err = 18;
				return false;
			}

			VRet = Module1.sub_adc_config(VHandle, flags);
			last_err = VRet;

			if (0 == VRet)
				return true;
			else
				return false;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public Boolean ADC_Read_r(ref System.Array data, System.Array mux)
		{
			return ADC_Read(data, mux);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public Boolean MdioTransferEx_r(Int32 Channel, ref System.Array Frames)
		{
			return MdioTransferEx(Channel, Frames);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		unsafe public Boolean Mdio22_Write(Int32 PhyAddr, Int32 RegAddr, Int32 Data)
		{
			void* VHandle;
			Int32 VRet;

			VHandle = handle;
			if (VHandle == null)
			{
				last_err = 18;
				return false;
			}

			// Passes the current value of the static Mdio22Write field as the operation code, so
			// changing that field changes what this call sends.
			VRet = Module1.sub_mdio22(VHandle, Mdio22Write, PhyAddr, RegAddr, Data, null);
			last_err = VRet;

			if (0 == VRet)
				return true;
			else
				return false;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		unsafe public Boolean Mdio45_Address(Int32 PortAddr, Int32 DevAddr, Int32 Address)
		{
			void* VHandle;
			Int32 VRet;

			VHandle = handle;
			if (VHandle == null)
			{
				last_err = 18;
				return false;
			}

            // Mdio45_Address and Mdio45_Write share one native entry point and differ only in the
            // static operation field passed, Mdio45Addr or Mdio45Write.
            VRet = Module1.sub_mdio45(VHandle, Mdio45Addr, PortAddr, DevAddr, Address, null);
			last_err = VRet;
			if (0 == VRet)
				return true;
			else
				return false;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		unsafe public Boolean Mdio45_Write(Int32 PortAddr, Int32 DevAddr, Int32 Data)
		{
			void* VHandle;
			Int32 VRet;

			VHandle = handle;
			if (VHandle == null)
			{
				last_err = 18;
				return false;
			}

			VRet = Module1.sub_mdio45(VHandle, Mdio45Write, PortAddr, DevAddr, Data, null);
			last_err = VRet;

			if (0 == VRet)
				return true;
			else
				return false;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		unsafe public Boolean PWM_SetConfig(Int32 Resolution_us, Int32 Limit)
		{
			void* VHandle;
			Int32 VRet;

			VHandle = handle;
			if (VHandle == null)
			{
				last_err = 18;
				return false;
			}

			VRet = Module1.sub_pwm_config(VHandle, Resolution_us, Limit);
			last_err = VRet;

			if (0 == VRet)
				return true;
			else
				return false;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		unsafe public Boolean PWM_SetDutyCycle(Int32 OutputIndex, Int32 DutyCycle)
		{
			void* VHandle;
			Int32 VRet;

			VHandle = handle;
			if (VHandle == null)
			{
				last_err = 18;
				return false;
			}

			VRet = Module1.sub_pwm_set(VHandle, OutputIndex, DutyCycle);
			last_err = VRet;

			if (0 == VRet)
				return true;
			else
				return false;
		}

		public Int32 GetLastError()
		{
			// Returns the stored code without calling native code. Only handle-based methods, Open
			// and the close paths update it, so it can be older than the last call made.
			return last_err;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		unsafe public Boolean Edge_SetConfig(UInt32 Config)
		{
			void* VHandle;
			Int32 VRet;

			VHandle = handle;
			if (VHandle == null)
			{
				last_err = 18;
				return false;
			}

			// Convert.ToInt32 throws OverflowException when Config exceeds Int32.MaxValue
			// (2147483647), unlike the unchecked casts used by the other _i wrappers.
			VRet = Module1.sub_edge_config(VHandle, System.Convert.ToInt32(Config), null);
			last_err = VRet;

			if (0 == VRet)
				return true;
			else
				return false;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		unsafe public Boolean GetHandle (ref UInt64 Handle)
		{
			// Always returns true, even when closed; in that case Handle becomes 0, which
			// CloseHandle then refuses with error 18.
			Handle = (UInt64)handle;
			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		unsafe public Boolean CloseHandle (UInt64 Handle)
		{
			// Closes any raw handle value, not only this instance's. A zero value stores 18
			// without a native call.
			if (Handle != 0)
			{
				last_err = Module1.sub_close((void*) Handle);
				// The stored handle is cleared only when it is the one just closed and the close
				// succeeded, so closing a foreign handle leaves this instance open.
				if (0 == last_err && (void*) Handle == handle)
				{
					handle = null;
				}
			}
			else
			{
				last_err = 18;
			}

			if (0 == last_err)
				return true;
			else
				return false;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public Boolean Edge_SetConfig_i(Int32 Config)
		{
			return Edge_SetConfig((UInt32)Config);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		unsafe public Boolean GetHandle_i (ref Int64 Handle)
		{
			// Signed counterpart of GetHandle for callers using 64-bit signed integers; it also
			// always returns true.
			Handle = (Int64)handle;
			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		unsafe public Boolean CloseHandle_i (Int64 Handle)
		{
			// Signed counterpart of CloseHandle, with the same zero check, the same match test
			// against the stored handle and the same last_err handling.
			if (Handle != 0)
			{
				last_err = Module1.sub_close((void*) Handle);
				if (0 == last_err && (void*) Handle == handle)
				{
					handle = null;
				}
			}
			else
			{
				last_err = 18;
			}

			if (0 == last_err)
				return true;
			else
				return false;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public Boolean I2C_HS_ReadWrite_r(Int32 MasterCode, ref System.Array Descriptors)
		{
			return I2C_HS_ReadWrite(MasterCode, Descriptors);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public Boolean USB_Transaction_r(System.Array OutData, ref System.Array InData, Int32 Timeout, ref Int32 Received)
		{
			return USB_Transaction(OutData, InData, Timeout, ref Received);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public Boolean EEP_Read_r(Int32 Address, ref System.Array Buffer)
		{
			return EEP_Read(Address, Buffer);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		unsafe public Boolean Reset()
		{
			void* VHandle;
			Int32 VRet;

			VHandle = handle;
			if (VHandle == null)
			{
				last_err = 18;
				return false;
			}
         
			VRet = Module1.sub_reset(VHandle);
			last_err = VRet;

			if (0 == VRet)
				return true;
			else
				return false;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public Boolean Sequence_r(String SeqStr, ref System.Array Buffer, ref Int32 BytesInBuffer)
		{
			return Sequence(SeqStr, Buffer, ref BytesInBuffer);
		}




		protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			Int32 VRet;
			void* VHandle;

			// Closes the native handle only when disposing is true, so a call with false leaves
			// the handle open. A failed close keeps the handle and its code in last_err.
			if (disposing)
			{
				VHandle = handle;
				if (VHandle != null)
				{
					VRet = Module1.sub_close(VHandle);
					last_err = VRet;
					if (0 == VRet)
					{
						handle = null;
					}
				}
			}
		}

		public void Dispose()
		{
			// Calls the disposing path and then SuppressFinalize, so any finalization registered
			// for this object is skipped afterwards.
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		public static Int32 I2cGce;
		public static Int32 I2cDisable;
		public static Int32 BB_I2CFastPlus;
		public static Int32 BB_I2CFast;
		public static Int32 BB_I2CStd;
		public static Int32 SpiCpolRise;
		public static Int32 SpiCpolFall;
		public static Int32 SpiSmplSetup;
		public static Int32 SpiSetupSmpl;
		public static Int32 SpiEnable;
		public static Int32 SpiSlave;
		public static Int32 SpiLsbFirst;
		public static Int32 SpiMsbFirst;
		public static Int32 SpiClk_8MHz;
		public static Int32 SpiClk_4MHz;
		public static Int32 SpiClk_2MHz;
		public static Int32 SpiClk_1MHz;
		public static Int32 SpiClk_500kHz;
		public static Int32 SpiClk_250kHz;
		public static Int32 SpiClk_125kHz;
		public static Int32 SpiSS_H;
		public static Int32 SpiSS_HL;
		public static Int32 SpiSS_HHL;
		public static Int32 SpiSS_HHHL;
		public static Int32 SpiSS_HHHHL;
		public static Int32 SpiSS_LH;
		public static Int32 SpiSS_LLH;
		public static Int32 SpiSS_LLLH;
		public static Int32 SpiSS_LLLLH;
		public static Int32 SpiSS_LO;
		public static Int32 SpiSS_HiZ;
		public static Int32 SpiSS_HI;
		public static Int32 SpiSS_L;
		public static Int32 RsRxEnable;
		public static Int32 RsTxEnable;
		public static Int32 RsChar5;
		public static Int32 RsChar6;
		public static Int32 RsChar7;
		public static Int32 RsChar8;
		public static Int32 RsChar9;
		public static Int32 RsParityNone;
		public static Int32 RsParityEven;
		public static Int32 RsParityOdd;
		public static Int32 RsStop1;
		public static Int32 RsStop2;
		public static Int32 RsRxBeforeTx;
		public static Int32 RsRxAfterTx;
		public static Int32 FifoSelectSpi;
		public static Int32 FifoSelectUart;
		public static Int32 SelectI2C;
		/// <summary>
		/// Holds the same value as SelectI2C; the static constructor sets both to 16.
		/// </summary>
		public static Int32 FifoSelectI2C;
		public static Int32 FifoClear;
        public static Int32 FifoReadFull;
		public static Int32 FpwmEnable;
		public static Int32 FpwmEn0;
		public static Int32 FpwmEn1;
		public static Int32 FpwmEn2;

		/// <summary>
		/// Unlike the static option fields, these are compile-time constants, so callers copy their
		/// values when compiled and cannot change them.
		/// </summary>
		public const Int32 AdcEnable = 32768;
		public const Int32 AdcRefVcc = 64;
		
	    public static Int32 AdcRef256;
		public static Int32 AdcS0;
		public static Int32 AdcS1;
		public static Int32 AdcS2;
		public static Int32 AdcS3;
		public static Int32 AdcS4;
		public static Int32 AdcS5;
		public static Int32 AdcS6;
		public static Int32 AdcS7;
		public static Int32 AdcD10_10X;
		public static Int32 AdcD10_200X;
		public static Int32 AdcD32_10X;
		public static Int32 AdcD32_200X;
		public static Int32 AdcD01;
		public static Int32 AdcD21;
		public static Int32 AdcD31;
		public static Int32 AdcD41;
		public static Int32 AdcD51;
		public static Int32 AdcD61;
		public static Int32 AdcD71;
		public static Int32 AdcD02;
		public static Int32 AdcD12;
		public static Int32 AdcD32;
		public static Int32 AdcD42;
		public static Int32 AdcD52;
		public static Int32 Adc1_1V;
		public static Int32 AdcGnd;
		public static Int32 Mdio22Read;
		public static Int32 Mdio22Write;
		public static Int32 Mdio45Addr;
		public static Int32 Mdio45Write;
		public static Int32 Mdio45Pria;
		public static Int32 Mdio45Read;
		public static Int32 MdioCfpMsa;

	}

}
