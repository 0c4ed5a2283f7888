/*
 * Tests the Sub20 members not covered by the shared tests. These are opening by index and passing
 * a handle between opens, the GPIO watchdog's accepted and refused values, and RFFE extended
 * register writes and reads, including the long-address form and refused lengths. Each test opens
 * its own device inside a using block, so the device is disposed when the test ends.
 */
using System;
using Talvodex;
using Xunit;

namespace Sub20Tests
{
	// Members that only 002's Sub20 has.
	public class Sub20OnlyTests
	{
		[Fact]
		public void OpensByIndex()
		{
			using (Sub20 dev = new Sub20())
			{
				Assert.True(dev.OpenByIndex(1));
				ulong handle = 0;
				Assert.True(dev.GetHandle(ref handle));
				Assert.NotEqual(0UL, handle);
				// Reopening at index 0 replaces the connection to index 1, so the handle taken
				// earlier no longer closes, and Close ends the current connection.
				Assert.True(dev.OpenByIndex(0));
				Assert.False(dev.CloseHandle(handle));
				Assert.True(dev.Close());
				// After Close, index 2 fails to open and reports NoDev.
				Assert.False(dev.OpenByIndex(2));
				Assert.Equal((int)Error.NoDev, dev.GetLastError());
			}
		}

		[Fact]
		public void GpioWatchdogSetAndRefused()
		{
			using (Sub20 dev = new Sub20())
			{
				Assert.True(dev.Open(0));
				Assert.True(dev.GPIO_SetWdt(1000, 0x01, 0x01));
				// A value of 70000 is refused as a parameter error, while 1000 with a mask of 0x01
				// was accepted.
				Assert.False(dev.GPIO_SetWdt(70000, 0, 0));
				Assert.Equal((int)Error.Param, dev.GetLastError());
			}
		}

		[Fact]
		public void RffeWritesAndReadsRegisters()
		{
			using (Sub20 dev = new Sub20())
			{
				Assert.True(dev.Open(0));
				int parity = -1;
				Assert.True(dev.RFFE_ExtendedRegisterWrite(3, 0x10, new byte[] { 1, 2, 3 }));
				Array read = new byte[3];
				// The _r form takes the buffer by ref as an Array and fills it in place; parity
				// comes back 0 here.
				Assert.True(dev.RFFE_ExtendedRegisterRead_r(3, 0x10, ref read, ref parity));
				Assert.Equal(new byte[] { 1, 2, 3 }, read);
				Assert.Equal(0, parity);
				Assert.True(dev.RFFE_ExtendedRegisterWriteLong(3, 0x1234, new byte[] { 4 }));
				read = new byte[1];
				Assert.True(dev.RFFE_ExtendedRegisterReadLong(3, 0x1234, read, ref parity));
				Assert.Equal(new byte[] { 4 }, read);
				// A 17-byte write is refused as a parameter error, while the three-byte write
				// above passed.
				Assert.False(dev.RFFE_ExtendedRegisterWrite(3, 0, new byte[17]));
				Assert.Equal((int)Error.Param, dev.GetLastError());
				// A count of 32 through the generic transfer call is refused.
				Assert.False(dev.RFFE_Transfer(3, (int)RFFE.RegisterRead, 32, read, ref parity));
			}
		}
	}
}
