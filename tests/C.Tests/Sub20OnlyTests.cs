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
				Assert.True(dev.Close());
				Assert.False(dev.OpenByIndex(2));
			}
		}

		[Fact]
		public void GpioWatchdogSetAndRefused()
		{
			using (Sub20 dev = new Sub20())
			{
				Assert.True(dev.Open(0));
				Assert.True(dev.GPIO_SetWdt(1000, 0x01, 0x01));
				Assert.False(dev.GPIO_SetWdt(70000, 0, 0));
				Assert.Equal((int)Error.Param, dev.GetLastError());
			}
		}

		[Fact]
		public void ConstantsMatchTheEnums()
		{
			Assert.Equal((int)Spi.ClockRate250kHz, Sub20.SpiClk_250kHz);
			Assert.Equal((int)I2cSpeedMode.Fast, Sub20.BB_I2CFast);
		}
	}
}
