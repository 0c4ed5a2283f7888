/*
 * Walks the device list by chaining GetNext from 0 until it returns 0. It then opens the first
 * device, scans and reads I2C, runs one SPI exchange and closes it, returning 1 only when opening
 * fails.
 */
using System;
using Talvodex;

// Lists the SUB-20 devices, opens the first and talks to its I2C and SPI interfaces.
class Program
{
	static int Main()
	{
		Sub20Enum devices = new Sub20Enum();
		ulong first = devices.GetNext(0);
		for (ulong device = first; device != 0; device = devices.GetNext(device))
		{
			Console.WriteLine("device 0x{0:X}", device);
		}
		using (Sub20 dev = new Sub20())
		{
			if (!dev.Open(first))
			{
				Console.WriteLine("open failed: {0}", dev.GetStrError(dev.GetLastError()));
				return 1;
			}
			Console.WriteLine("opened device 0x{0:X}", first);
			byte[] slaves = new byte[128];
			int count = 0;
			byte[] data = new byte[4];
			if (dev.I2C_Scan(slaves, ref count) && count > 0 && dev.I2C_Read(slaves[0], 0, 1, data))
			{
				Console.WriteLine("I2C: {0} slave(s), 0x{1:X2} reads {2}", count, slaves[0], BitConverter.ToString(data));
			}
			byte[] spi = { 0xA5, 0x5A };
			// SPI_Transfer sends and receives through the same array, so spi holds the received
			// bytes afterwards, which is what the message prints.
			if (dev.SPI_SetConfig(Sub20.SpiEnable | Sub20.SpiClk_1MHz) && dev.SPI_Transfer(spi, 0, Sub20.SpiSS_LO))
			{
				Console.WriteLine("SPI: sent A5-5A, received {0}", BitConverter.ToString(spi));
			}
			Console.WriteLine(dev.Close() ? "closed" : "close failed");
		}
		return 0;
	}
}
