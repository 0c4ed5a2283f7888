/*
 * Drives the Sub20 and Sub20Enum wrappers through enumeration, opening and handle passing, reset,
 * and the PWM, I2C, GPIO, SPI, UART, FIFO, ADC, MDIO, USB, EEPROM and sequence calls, and it also
 * tests the SystemByteArray and SystemInt32Array helpers. Most tests get an opened device from
 * OpenFirst and check each failure with AssertFails, which pairs a false result with the code
 * GetLastError then reports. Many tests write through one call and read back through another on
 * the same device, so the order of calls inside a test matters. The assembly attribute runs tests
 * one at a time so they never touch the shared device state at once.
 */
using System;
using Talvodex;
using Xunit;

// The device stand-in keeps one state per process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Sub20Tests
{
	public class Sub20Tests
	{
		/// <summary>
		/// The caller owns the returned device and disposes it; if Open fails, the assertion ends
		/// the test before any other device call.
		/// </summary>
		private static Sub20 OpenFirst()
		{
			Sub20 dev = new Sub20();
			Assert.True(dev.Open(0));
			return dev;
		}

		/// <summary>
		/// This must run straight after the call being checked, since any later device call can
		/// change the last error.
		/// </summary>
		private static void AssertFails(bool result, Sub20 dev, int error)
		{
			Assert.False(result);
			Assert.Equal(error, dev.GetLastError());
		}

		[Fact]
		public void FindsBothDevicesThenNone()
		{
			using (Sub20Enum devices = new Sub20Enum())
			{
				// GetNext walks the list starting from 0, each call taking the previous id. After
				// the second id it returns 0, so exactly two devices are listed.
				ulong first = devices.GetNext(0);
				ulong second = devices.GetNext(first);
				Assert.NotEqual(0UL, first);
				Assert.NotEqual(0UL, second);
				Assert.NotEqual(first, second);
				Assert.Equal(0UL, devices.GetNext(second));
				// GetNextEx is the signed form and reaches the same second id by the same two-step
				// walk.
				Assert.Equal((long)second, devices.GetNextEx(devices.GetNextEx(0)));
				Assert.True(devices.SetDebugLevel(0));
				// Debug level 0 is accepted and level 4 refused.
				Assert.False(devices.SetDebugLevel(4));
			}
		}

		[Fact]
		public void OpensClosesAndHandsOverHandles()
		{
			Sub20Enum devices = new Sub20Enum();
			using (Sub20 dev = new Sub20())
			{
				Assert.True(dev.OpenEx(devices.GetNextEx(devices.GetNextEx(0))));
				ulong handle = 0;
				long handle_i = 0;
				Assert.True(dev.GetHandle(ref handle));
				Assert.True(dev.GetHandle_i(ref handle_i));
				Assert.NotEqual(0UL, handle);
				// GetHandle_i gives the same handle as a signed long.
				Assert.Equal((long)handle, handle_i);
				Assert.True(dev.Open(devices.GetNext(0)));
				// Opening the first device on the same object replaces the second, so the handle
				// taken before no longer closes.
				Assert.False(dev.CloseHandle(handle));
				Assert.True(dev.Close());
				// With nothing open, both CloseHandle and Close fail with 18, the same code the
				// never-opened tests expect.
				AssertFails(dev.CloseHandle(0), dev, 18);
				AssertFails(dev.Close(), dev, 18);
				Assert.True(dev.Open(devices.GetNext(0)));
				Assert.True(dev.GetHandle(ref handle));
				Assert.True(dev.CloseHandle(handle));
				// CloseHandle has already closed the current handle, so closing it again through
				// the signed form fails, and Close then finds nothing open.
				Assert.False(dev.CloseHandle_i((long)handle));
				Assert.NotEqual(0, dev.GetLastError());
				AssertFails(dev.Close(), dev, 18);
			}
		}

		[Fact]
		public void OpenOfUnknownDeviceFailsWithDriverError()
		{
			using (Sub20 dev = new Sub20())
			{
				// Id 12345 is not in the list, and its code 1 maps to the text "No device" through
				// GetStrError.
				AssertFails(dev.Open(12345), dev, 1);
				Assert.Equal("No device", dev.GetStrError(dev.GetLastError()));
				Assert.False(string.IsNullOrEmpty(dev.GetStrError(18)));
			}
		}

		[Fact]
		public void CallsWithoutOpenDeviceFailWithInit()
		{
			// No Open precedes these calls, so each one fails with 18 whatever its arguments.
			Sub20 dev = new Sub20();
			int count = 0;
			AssertFails(dev.Reset(), dev, 18);
			AssertFails(dev.PWM_SetConfig(10, 100), dev, 18);
			AssertFails(dev.I2C_Scan(new byte[8], ref count), dev, 18);
			AssertFails(dev.SPI_Transfer(new byte[1], 0, Sub20.SpiSS_LO), dev, 18);
		}

		[Fact]
		public void ResetRestoresDefaults()
		{
			using (Sub20 dev = OpenFirst())
			{
				Assert.True(dev.PWM_SetConfig(10, 100));
				// After PWM_SetConfig(10, 100), a duty of 200 fails with 14; after Reset the same
				// call passes, so Reset drops that configuration.
				AssertFails(dev.PWM_SetDutyCycle(0, 200), dev, 14);
				Assert.True(dev.Reset());
				Assert.True(dev.PWM_SetDutyCycle(0, 200));
			}
		}

		[Fact]
		public void PwmFastPwmAndEdgeSetAndRefused()
		{
			using (Sub20 dev = OpenFirst())
			{
				Assert.True(dev.PWM_SetConfig(10, 100));
				Assert.True(dev.PWM_SetDutyCycle(7, 100));
				// PWM channel 7 is accepted and channel 8 refused.
				AssertFails(dev.PWM_SetDutyCycle(8, 50), dev, 14);
				Assert.True(dev.FPWM_SetConfig(1000f, Sub20.FpwmEnable | Sub20.FpwmEn0));
				Assert.True(dev.FPWM_SetDutyCycle(0, 25.5f));
				// FPWM channel 0 is accepted and channel 3 refused; a negative frequency is
				// refused too.
				AssertFails(dev.FPWM_SetDutyCycle(3, 10f), dev, 14);
				AssertFails(dev.FPWM_Config(-1f, Sub20.FpwmEnable), dev, 14);
				Assert.True(dev.Edge_SetConfig(3));
				// An edge configuration of 0x100 is refused, while 3 was accepted.
				AssertFails(dev.Edge_SetConfig_i(0x100), dev, 14);
			}
		}

		[Fact]
		public void SpeedConstantsMatchTheDevice()
		{
			// Spi.ClockRate250kHz and I2cSpeedMode.Fast.
			Assert.Equal(2, Sub20.SpiClk_250kHz);
			// Both constants are pinned to fixed numbers, so a change to either shows up here.
			Assert.Equal(1, Sub20.BB_I2CFast);
		}

		[Fact]
		public void ArrayHelpersConvertTheGivenArray()
		{
			SystemByteArray bytes = new SystemByteArray();
			// The int array is copied into a byte array, and 255 still fits in a byte.
			bytes.CreateInstance(new int[] { 1, 255 });
			Assert.IsType<byte[]>(bytes.GetSystemArray());
			Assert.Equal((byte)255, bytes.GetValue(1));
			// SetValue takes the value first, then the index.
			Assert.True(bytes.SetValue(7, 0));
			Assert.Equal(new byte[] { 7, 255 }, (byte[])bytes.GetSystemArray());
			SystemInt32Array ints = new SystemInt32Array();
			ints.CreateInstance(new byte[] { 3, 200 });
			Assert.Equal(new int[] { 3, 200 }, (int[])ints.GetSystemArray());
			// VBA's Dim a(1 To 2) arrives with lower bound 1.
			Array fromVba = Array.CreateInstance(typeof(int), new int[] { 2 }, new int[] { 1 });
			fromVba.SetValue(4, 1);
			fromVba.SetValue(5, 2);
			// An array whose lower bound is 1 is read from its first element and stored zero-based
			// as {4, 5}.
			bytes.CreateInstance(fromVba);
			Assert.Equal(new byte[] { 4, 5 }, (byte[])bytes.GetSystemArray());
			ints.CreateInstance(fromVba);
			Assert.Equal(new int[] { 4, 5 }, (int[])ints.GetSystemArray());
			// Given a length, CreateInstance makes an array of that size, so index 1 of two is
			// valid.
			ints.CreateInstance(2);
			Assert.True(ints.SetValue(-5, 1));
			Assert.Equal(-5, ints.GetValue(1));
		}

		[Fact]
		public void I2cWritesAndReadsBackTheSlave()
		{
			using (Sub20 dev = OpenFirst())
			{
				Assert.True(dev.I2C_SetConfig(0, 0));
				Array slaves = new byte[128];
				int count = 0;
				// The scan fills slaves by ref; exactly one slave answers, at 0x50.
				Assert.True(dev.I2C_Scan_r(ref slaves, ref count));
				Assert.Equal(1, count);
				Assert.Equal((byte)0x50, ((byte[])slaves)[0]);
				// The first written byte 0x10 selects the register, and 1, 2, 3 are stored from
				// there. Reading three bytes at 0x10 returns them; writing 0x11 alone and reading
				// two bytes starts one register later and gives 2, 3.
				Assert.True(dev.I2C_Transfer(0x50, new byte[] { 0x10, 1, 2, 3 }, new byte[0]));
				byte[] read = new byte[3];
				Assert.True(dev.I2C_Read(0x50, 0x10, 1, read));
				Assert.Equal(new byte[] { 1, 2, 3 }, read);
				read = new byte[2];
				Assert.True(dev.I2C_Transfer(0x50, new byte[] { 0x11 }, read));
				Assert.Equal(new byte[] { 2, 3 }, read);
				// A third argument of 5 is refused with 14, while 1 works above.
				AssertFails(dev.I2C_Read(0x50, 0, 5, read), dev, 14);
			}
		}

		[Fact]
		public void I2cAbsentSlaveSetsStatusUntilASuccess()
		{
			using (Sub20 dev = OpenFirst())
			{
				// No slave answers at 0x51, so the read fails with 11 and the I2C status turns
				// non-zero; the next successful read clears it to 0.
				AssertFails(dev.I2C_Read(0x51, 0, 1, new byte[1]), dev, 11);
				Assert.NotEqual(0, dev.I2C_GetStatus());
				Assert.True(dev.I2C_Read(0x50, 0, 1, new byte[1]));
				Assert.Equal(0, dev.I2C_GetStatus());
			}
		}

		[Fact]
		public void I2cHighSpeedRecordsRunInOrder()
		{
			using (Sub20 dev = OpenFirst())
			{
				// Each record is a slave address, a direction (0 write, 1 read) and a count,
				// followed by that many bytes. The first writes 7 and 8 from register 0x20, the
				// second sets register 0x20 again, and the third reads two bytes into indices 13
				// and 14.
				Array records = new byte[] { 0x50, 0, 3, 0x20, 7, 8, 0x50, 0, 1, 0x20, 0x50, 1, 2, 0, 0 };
				Assert.True(dev.I2C_HS_ReadWrite_r(0x08, ref records));
				Assert.Equal(new byte[] { 7, 8 }, new byte[] { ((byte[])records)[13], ((byte[])records)[14] });
				// A first argument of 0x07 is refused where 0x08 worked.
				AssertFails(dev.I2C_HS_ReadWrite(0x07, records), dev, 14);
				// A read record asks for four bytes but only one slot follows it in the array, so
				// the call is refused.
				AssertFails(dev.I2C_HS_ReadWrite(0x08, new byte[] { 0x50, 1, 4, 0 }), dev, 14);
			}
		}

		[Fact]
		public void I2cBitBangScansAndReadsAChannel()
		{
			using (Sub20 dev = OpenFirst())
			{
				Assert.True(dev.I2C_BB_SetConfig(Sub20.BB_I2CFast, 10));
				// Speed mode 2 is refused, while BB_I2CFast (1) is accepted.
				AssertFails(dev.I2C_BB_SetConfig(2, 10), dev, 14);
				byte[] slaves = new byte[128];
				int count = 0;
				// Bit-bang channel 3 has one slave, at 0x50.
				Assert.True(dev.I2C_BB_Scan(3, slaves, ref count));
				Assert.Equal(1, count);
				Assert.Equal((byte)0x50, slaves[0]);
				Array read = new byte[] { 9, 9 };
				Assert.True(dev.I2C_BB_Read_r(3, 0x50, 0x40, 1, ref read));
				// The preset 9s are overwritten with the zeros read from register 0x40.
				Assert.Equal(new byte[2], read);
				// Channel 4 is refused with 14, and an absent slave on the valid channel 3 fails
				// with 11.
				AssertFails(dev.I2C_BB_Read(4, 0x50, 0, 1, read), dev, 14);
				AssertFails(dev.I2C_BB_Read(3, 0x51, 0, 1, read), dev, 11);
			}
		}

		[Fact]
		public void GpioConfigurationReadsBack()
		{
			using (Sub20 dev = OpenFirst())
			{
				Assert.True(dev.GPIO_SetConfig(0xFF, 0x0F));
				Assert.True(dev.GPIO_Write_i(0x05, 0x0F));
				Assert.True(dev.GPIOB_SetConfig(0x0F, 0x03));
				// The second argument masks which bits change. 0x0F under 0x03 makes the config
				// 0x03, then 0 under 0x01 clears bit 0, leaving 0x02; the data write after it does
				// not change the config.
				Assert.True(dev.GPIOB_SetConfig_i(0, 0x01));
				Assert.True(dev.GPIOB_Write(0x02, 0x02));
				int config = 0;
				Assert.True(dev.GPIOB_GetConfig_i(ref config));
				Assert.Equal(0x02, config);
			}
		}

		[Fact]
		public void SpiShiftsThroughTheSlaveOnlyWhileEnabled()
		{
			using (Sub20 dev = OpenFirst())
			{
				// SPI is not enabled yet, so the transfer fails with 15.
				AssertFails(dev.SPI_Transfer(new byte[] { 1 }, 0, Sub20.SpiSS_LO), dev, 15);
				Assert.True(dev.SPI_SetConfig(Sub20.SpiEnable | Sub20.SpiClk_1MHz));
				byte[] buffer = { 1, 2, 3 };
				// The slave returns what the previous transfer sent: first zeros, then 1, 2, 3,
				// and the read after that gets 4, 5, 6.
				Assert.True(dev.SPI_Transfer(buffer, 0, Sub20.SpiSS_LO));
				Assert.Equal(new byte[3], buffer);
				buffer = new byte[] { 4, 5, 6 };
				Assert.True(dev.SPI_Transfer(buffer, 1, Sub20.SpiSS_HL));
				Assert.Equal(new byte[] { 1, 2, 3 }, buffer);
				Array read = new byte[3];
				Assert.True(dev.SPI_Read_r(ref read, 0, Sub20.SpiSS_LO));
				Assert.Equal(new byte[] { 4, 5, 6 }, read);
				// A second argument of 8 is refused, while 0 and 1 work.
				AssertFails(dev.SPI_Transfer(buffer, 8, Sub20.SpiSS_LO), dev, 14);
				// Configuring with SPI_LowSpeedClk's result alone leaves SPI disabled, so the next
				// read fails with 15 again.
				Assert.True(dev.SPI_SetConfig(dev.SPI_LowSpeedClk(10000)));
				AssertFails(dev.SPI_Read(buffer, 0, Sub20.SpiSS_LO), dev, 15);
			}
		}

		[Fact]
		public void SpiEssAndSdioTalkToTheSameSlave()
		{
			using (Sub20 dev = OpenFirst())
			{
				Assert.True(dev.SPI_SetConfig(Sub20.SpiEnable));
				// The ESS calls with the "0L" select string use the same slave buffer as the plain
				// SPI calls. So the read gets 9, 8 back, and the SDIO transfer then receives the
				// 1, 2 sent by SPI_Transfer_Ess.
				Assert.True(dev.SPI_Write_Ess(new byte[] { 9, 8 }, "0L"));
				byte[] read = new byte[2];
				Assert.True(dev.SPI_Read_Ess(read, "0L"));
				Assert.Equal(new byte[] { 9, 8 }, read);
				Assert.True(dev.SPI_Transfer_Ess(new byte[] { 1, 2 }, "0L"));
				Array sent = new byte[] { 3 };
				Array received = new byte[2];
				Assert.True(dev.SDIO_Transfer_r(ref sent, ref received, 0, Sub20.SpiSS_LO));
				Assert.Equal(new byte[] { 1, 2 }, received);
				// An empty select string is refused with 14.
				AssertFails(dev.SPI_Transfer_Ess(read, ""), dev, 14);
			}
		}

		[Fact]
		public void UartLoopsBackWhatItSends()
		{
			using (Sub20 dev = OpenFirst())
			{
				Assert.True(dev.RS_SetConfig(Sub20.RsTxEnable | Sub20.RsRxEnable | Sub20.RsChar8, 9600));
				// A rate of 0 is refused.
				AssertFails(dev.RS_SetConfig(Sub20.RsChar8, 0), dev, 14);
				Assert.True(dev.RS_SetTiming(Sub20.RsRxAfterTx, 0, 1000, 100));
				byte[] received = new byte[2];
				int count = 0;
				// All four sent bytes loop back, but received holds only two, so count is 2 and
				// bytes 3 and 4 wait for RS_Read.
				Assert.True(dev.RS_Transfer(new byte[] { 1, 2, 3, 4 }, received, ref count));
				Assert.Equal(2, count);
				Assert.Equal(new byte[] { 1, 2 }, received);
				received = new byte[4];
				Assert.True(dev.RS_Read(received, ref count));
				Assert.Equal(2, count);
				// RS_Read returns the two waiting bytes and leaves the rest of the buffer at zero.
				Assert.Equal(new byte[] { 3, 4, 0, 0 }, received);
			}
		}

		[Fact]
		public void FifoReadsWhatTheUartReceived()
		{
			using (Sub20 dev = OpenFirst())
			{
				int count = -1;
				// Before a FIFO source is chosen, the read gets no bytes and sets count to 0.
				Assert.True(dev.FIFO_Read(new byte[4], 10, ref count));
				Assert.Equal(0, count);
				Assert.True(dev.FIFO_SetConfig(Sub20.FifoSelectUart));
				// With the UART selected, the bytes the UART loops back go to the FIFO, even
				// though the receive buffer given here is empty.
				Assert.True(dev.RS_Transfer(new byte[] { 5, 6 }, new byte[0], ref count));
				Array read = new byte[4];
				Assert.True(dev.FIFO_Read_r(ref read, 100, ref count));
				Assert.Equal(2, count);
				Assert.Equal(new byte[] { 5, 6, 0, 0 }, read);
				// A second argument of -1 is refused.
				AssertFails(dev.FIFO_Read(read, -1, ref count), dev, 14);
			}
		}

		[Fact]
		public void AdcReadsEachMuxIntoItsIndex()
		{
			using (Sub20 dev = OpenFirst())
			{
				Assert.True(dev.ADC_SetConfig(Sub20.AdcEnable | Sub20.AdcRefVcc));
				int[] data = new int[3];
				// Each result lands at its mux entry's index: ground reads 0, AdcS1 200 and
				// AdcD10_10X 100.
				Assert.True(dev.ADC_Read(data, new int[] { Sub20.AdcGnd, Sub20.AdcS1, Sub20.AdcD10_10X }));
				Assert.Equal(new int[] { 0, 200, 100 }, data);
				// Mux value 8 is refused.
				AssertFails(dev.ADC_Read(data, new int[] { 8 }), dev, 14);
			}
		}

		[Fact]
		public void MdioFramesReachTheRegisters()
		{
			using (Sub20 dev = OpenFirst())
			{
				Assert.True(dev.Mdio22_Write(2, 4, 0x1234));
				Assert.True(dev.Mdio45_Address(1, 3, 0x10));
				Assert.True(dev.Mdio45_Write(1, 3, 0xBEEF));
				// Each frame is four ints, and results land in the last slot. The Clause 22 read
				// fills index 3 with 0x1234. 0xCAFE is written at address 0x11, then Mdio45Pria
				// reads 0xBEEF from 0x10 into index 19, and the following read gets 0xCAFE from
				// 0x11 into index 23.
				Array frames = new int[] {
					Sub20.Mdio22Read, 2, 4, 0,
					Sub20.Mdio45Addr, 1, 3, 0x11,
					Sub20.Mdio45Write, 1, 3, 0xCAFE,
					Sub20.Mdio45Addr, 1, 3, 0x10,
					Sub20.Mdio45Pria, 1, 3, 0,
					Sub20.Mdio45Read, 1, 3, 0 };
				Assert.True(dev.MdioTransferEx_r(0, ref frames));
				int[] values = (int[])frames;
				Assert.Equal(0x1234, values[3]);
				Assert.Equal(0xBEEF, values[19]);
				Assert.Equal(0xCAFE, values[23]);
				// A first argument of 1 is accepted as well.
				Assert.True(dev.MdioTransferEx(1, new int[] { Sub20.Mdio22Read, 2, 4, 0 }));
				// Operation code 7 is refused.
				AssertFails(dev.MdioTransferEx(0, new int[] { 7, 0, 0, 0 }), dev, 14);
			}
		}

		[Fact]
		public void UsbTransactionEchoes()
		{
			using (Sub20 dev = OpenFirst())
			{
				Array received = new byte[8];
				int count = 0;
				// The three sent bytes come back into the eight-byte buffer, with count 3.
				Assert.True(dev.USB_Transaction_r(new byte[] { 1, 2, 3 }, ref received, 100, ref count));
				Assert.Equal(3, count);
				Assert.Equal(new byte[] { 1, 2, 3 }, new byte[] { ((byte[])received)[0], ((byte[])received)[1], ((byte[])received)[2] });
			}
		}

		[Fact]
		public void EepromReadsUpToItsEnd()
		{
			using (Sub20 dev = OpenFirst())
			{
				Array read = new byte[2];
				// Two bytes from 0x1FE end at 0x1FF and are accepted; two bytes from 0x1FF would
				// run past that address and are refused.
				Assert.True(dev.EEP_Read_r(0x1FE, ref read));
				Assert.Equal(new byte[] { 0xFE, 0xFF }, read);
				AssertFails(dev.EEP_Read(0x1FF, read), dev, 14);
			}
		}

		[Fact]
		public void SequenceAnswersItsBytes()
		{
			using (Sub20 dev = OpenFirst())
			{
				Array answer = new byte[4];
				int count = 0;
				// Space-separated hex pairs are parsed in either case and echoed back, with count
				// 3.
				Assert.True(dev.Sequence_r("01 a2 FF", ref answer, ref count));
				Assert.Equal(3, count);
				Assert.Equal(new byte[] { 1, 0xA2, 0xFF, 0 }, answer);
				// Non-hex text fails with 14, and five bytes into a four-byte answer fail with 10.
				AssertFails(dev.Sequence("01 zz", answer, ref count), dev, 14);
				AssertFails(dev.Sequence("01 02 03 04 05", answer, ref count), dev, 10);
			}
		}
	}
}
