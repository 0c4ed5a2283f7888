/*
 * Declares the native entry points of the sub20 library for platform invoke. The static
 * constructor also finds the addresses of two integer variables the library exports, sub_errno and
 * sub_i2c_status, so managed code can read them through pointers. It first forces the library to
 * load, then looks it up through kernel32 on Windows or libdl elsewhere. The Sub20 wrapper passes
 * the device handle as void* to these functions. After calls that signal failure with a negative
 * return, it reads sub_errno.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
namespace Talvodex
{
	internal static unsafe class Module1
	{
		/// <summary>
		/// Points at the library's exported sub_errno variable, so each dereference reads its
		/// current value; it is null if the symbol lookup found nothing.
		/// </summary>
		public static int* __imp_sub_errno;

		/// <summary>
		/// Points at the exported sub_i2c_status variable and is found the same way as
		/// __imp_sub_errno.
		/// </summary>
		public static int* __imp_sub_i2c_status;

		static Module1()
		{
			IntPtr lib;
			// Prelink runs the one-time binding of sub_closeand loads the sub20 library into the
			// process. Without it, GetModuleHandle below, which finds only modules already loaded,
			// would get a null handle.
			Marshal.Prelink(typeof(Module1).GetMethod("sub_close"));
			// A backslash separator serves as the Windows test: there the loaded sub20.dll is
			// found by module handle, and elsewhere libsub20.so is opened by file name.
			if (Path.DirectorySeparatorChar == '\\')
			{
				lib = GetModuleHandle("sub20.dll");
				__imp_sub_errno = (int*)GetProcAddress(lib, "sub_errno");
				__imp_sub_i2c_status = (int*)GetProcAddress(lib, "sub_i2c_status");
			}
			else
			{
				// Mode 1 is lazy symbol binding (RTLD_LAZY).
				lib = dlopen("libsub20.so", 1);
				__imp_sub_errno = (int*)dlsym(lib, "sub_errno");
				__imp_sub_i2c_status = (int*)dlsym(lib, "sub_i2c_status");
			}
		}

		[DllImport("kernel32")]
		private static extern IntPtr GetModuleHandle(string name);

		[DllImport("kernel32")]
		private static extern IntPtr GetProcAddress(IntPtr module, string name);

		[DllImport("libdl.so.2")]
		private static extern IntPtr dlopen(string file, int mode);

		[DllImport("libdl.so.2")]
		private static extern IntPtr dlsym(IntPtr lib, string name);

		/// <summary>
		/// The three overloads bind the same native function and differ only in how the device
		/// reference is typed on the managed side: as a pointer, or as a 64-bit unsigned or signed
		/// integer.
		/// </summary>
		[DllImport("sub20")]
		public static extern void* sub_find_devices(void* prev);

		[DllImport("sub20")]
		public static extern ulong sub_find_devices(ulong prev);

		[DllImport("sub20")]
		public static extern long sub_find_devices(long prev);

		/// <summary>
		/// Same overload pattern as sub_find_devices: the returned handle can be taken as a pointer
		/// or as a 64-bit integer.
		/// </summary>
		[DllImport("sub20")]
		public static extern void* sub_open(void* dev);

		[DllImport("sub20")]
		public static extern ulong sub_open(ulong dev);

		[DllImport("sub20")]
		public static extern long sub_open(long dev);

		[DllImport("sub20")]
		public static extern int sub_close(void* h);

		[DllImport("sub20")]
		public static extern int sub_reset(void* h);

		/// <summary>
		/// Returns a native char pointer, which callers must convert to a managed string
		/// themselves.
		/// </summary>
		[DllImport("sub20")]
		public static extern sbyte* sub_strerror(int errnum);

		[DllImport("sub20")]
		public static extern int sub_set_debug_level(int level);

		[DllImport("sub20")]
		public static extern int sub_i2c_config(void* h, int sa, int flags);

		[DllImport("sub20")]
		public static extern int sub_i2c_start(void* h);

		[DllImport("sub20")]
		public static extern int sub_i2c_stop(void* h);

		[DllImport("sub20")]
		public static extern int sub_bb_i2c_config(void* h, int mode, int stretch_ms);

		[DllImport("sub20")]
		public static extern int sub_gpio_wdt_set(void* h, int timeout_ms, int dir, int @out);

		/// <summary>
		/// Functions that take a value to set plus a pointer such as cfg_get, get or content write
		/// a result back through that pointer. Callers therefore pass the address of a local or a
		/// pinned variable.
		/// </summary>
		[DllImport("sub20")]
		public static extern int sub_spi_config(void* h, int cfg_set, int* cfg_get);

		[DllImport("sub20")]
		public static extern int sub_rs_set_config(void* h, int config, int baud);

		[DllImport("sub20")]
		public static extern int sub_rs_timing(void* h, int flags, int tx_space_us, int rx_msg_us, int rx_byte_us);

		[DllImport("sub20")]
		public static extern int sub_fifo_config(void* h, int config);

		[DllImport("sub20")]
		public static extern int sub_fpwm_config(void* h, double freq_hz, int flags);

		[DllImport("sub20")]
		public static extern int sub_fpwm_set(void* h, int n, double duty);

		[DllImport("sub20")]
		public static extern int sub_pwm_config(void* h, int res_us, int limit);

		[DllImport("sub20")]
		public static extern int sub_pwm_set(void* h, int n, int duty);

		[DllImport("sub20")]
		public static extern int sub_adc_config(void* h, int flags);

		[DllImport("sub20")]
		public static extern int sub_mdio22(void* h, int op, int phyad, int regad, int data, int* content);

		[DllImport("sub20")]
		public static extern int sub_mdio45(void* h, int op, int prtad, int devad, int data, int* content);

		[DllImport("sub20")]
		public static extern int sub_edge_config(void* h, int set, int* get);

		[DllImport("sub20")]
		public static extern int sub_i2c_scan(void* h, int* slave_cnt, byte* slave_buf);

		[DllImport("sub20")]
		public static extern int sub_i2c_read(void* h, int sa, int ma, int ma_sz, byte* buf, int sz);

		[DllImport("sub20")]
		public static extern int sub_i2c_write(void* h, int sa, int ma, int ma_sz, byte* buf, int sz);

		[DllImport("sub20")]
		public static extern int sub_i2c_hs_rw(void* h, int mcode, byte* records, int sz);

		[DllImport("sub20")]
		public static extern int sub_bb_i2c_scan(void* h, int channel, int* slave_cnt, byte* slave_buf);

		[DllImport("sub20")]
		public static extern int sub_bb_i2c_read(void* h, int channel, int sa, int ma, int ma_sz, byte* buf, int sz);

		[DllImport("sub20")]
		public static extern int sub_gpio_config(void* h, int set, int* get, int mask);

		[DllImport("sub20")]
		public static extern int sub_gpio_write(void* h, int set, int* get, int mask);

		[DllImport("sub20")]
		public static extern int sub_gpiob_config(void* h, int set, int* get, int mask);

		[DllImport("sub20")]
		public static extern int sub_gpiob_write(void* h, int set, int* get, int mask);

		[DllImport("sub20")]
		public static extern int sub_spi_transfer(void* h, byte* out_buf, byte* in_buf, int sz, int ss_config);

		/// <summary>
		/// The ess string is marshaled with the default DllImport string rules, so the native side
		/// receives a null-terminated copy rather than the managed string.
		/// </summary>
		[DllImport("sub20")]
		public static extern int sub_spi_transfer_ess(void* h, byte* out_buf, byte* in_buf, int sz, string ess);

		[DllImport("sub20")]
		public static extern int sub_sdio_transfer(void* h, byte* out_buf, byte* in_buf, int out_sz, int in_sz, int ss_config);

		[DllImport("sub20")]
		public static extern int sub_rs_xfer(void* h, byte* tx, int tx_sz, byte* rx, int rx_sz);

		[DllImport("sub20")]
		public static extern int sub_fifo_read(void* h, byte* buf, int sz, int to_ms);

		[DllImport("sub20")]
		public static extern int sub_adc_read(void* h, int* data, int* mux, int reads);

		[DllImport("sub20")]
		public static extern int sub_mdio_xfer_ex(void* h, int channel, int count, int* frames);

		[DllImport("sub20")]
		public static extern int sub_rffe_xfer(void* h, int sa, int cmd, int reg, byte* buf, int sz, int* parity);

		[DllImport("sub20")]
		public static extern int sub_usb_transfer(void* h, byte* @out, int out_sz, byte* @in, int in_sz, int to_ms);

		[DllImport("sub20")]
		public static extern int sub_eep_read(void* h, int addr, byte* buf, int sz);

		/// <summary>
		/// Takes its script as a managed string copied to native memory, like sub_spi_transfer_ess.
		/// The Sequence wrapper treats a negative result as failure and a non-negative one as a
		/// byte count.
		/// </summary>
		[DllImport("sub20")]
		public static extern int sub_sequence(void* h, string seq, byte* buf, int sz);
	}
}
