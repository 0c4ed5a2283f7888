using System;
using Talvodex;

// Lists the SUB-20 devices, opens the first and closes it.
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
			Console.WriteLine(dev.Close() ? "closed" : "close failed");
		}
		return 0;
	}
}
