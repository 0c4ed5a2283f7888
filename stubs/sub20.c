/* Stand-in for the SUB-20 device and its driver library (libsub20): a plain simulated SUB-20 for the tests and the example. Not the maker's code. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

/*
 * The simulated device, written down:
 * - Two devices are attached; sub_open(NULL) opens the first.
 * - Error codes are those of the Error enum (002_C/src/Enums.cs).
 * - MDIO: registers per channel, clause 22 (PHY, register) and clause 45 (port, device, address register).
 * - I2C: the hardware bus and each bit-bang channel 0-3 hold one EEPROM-like slave at 0x50 with 256 bytes. The memory
 *   address (or, with none, the first byte written) sets its pointer; writes store from there, reads continue from
 *   there. Any other address does not answer: Error.I2C, and sub_i2c_status 0x20 until a transfer succeeds.
 * - SPI: the slave is a shift register; each transfer (SPI, SDIO or ESS) returns the bytes it received in the
 *   transfer before (zeros at first). Every SPI call fails with Error.SpiDis unless the SPI configuration holds 0x40.
 * - UART: looped back; what is sent waits in a receive buffer until read. While the FIFO selects the UART (0x02),
 *   sub_fifo_read reads from that same buffer.
 * - ADC inputs: GND 0, the 1.1 V reference 450, single-ended channels 0-7 below; a differential channel Dxy reads
 *   channel x less channel y.
 * - RFFE: registers per slave 0-15; Register0Write one byte to register 0, RegisterWrite/Read one byte of
 *   registers 0-31, Extended 1-16 bytes of 0-255, ExtendedLong 1-8 bytes of 0-65535; parity 0.
 * - USB: the device echoes the bytes it receives. EEPROM: 512 bytes, address a holds a & 0xFF.
 * - Sequence: hex byte tokens separated by spaces, echoed back; any other token is Error.Param.
 */
enum { E_OK, E_NODEV, E_OPEN, E_SETCONF, E_CLAIM, E_SETA, E_SUBMIT, E_BULKOUT, E_BULKIN, E_BULKINSZ,
	E_OUTOVF, E_I2C, E_TAGCODE, E_TAGSIZE, E_PARAM, E_SPIDIS, E_NOTSUPPORTED, E_TIMEOUT, E_INIT };

#define DEVICES 2
#define PWM_OUTPUTS 8
#define FPWM_OUTPUTS 3
#define MDIO_CHANNELS 2
#define MDIO45_REGS 1024
#define I2C_SLAVE 0x50
#define BB_CHANNELS 4
#define SPI_MAX 4096
#define RS_MAX 4096
#define RFFE_SLAVES 16
#define EEP_SIZE 512

static const int adc_inputs[8] = { 100, 200, 300, 400, 500, 600, 700, 800 };

int sub_errno, sub_i2c_status;
static int debug_level;

struct device {
	int open;
	int i2c_sa, i2c_flags, bb_mode, bb_stretch, spi_cfg, rs_cfg, rs_baud, rs_timing[4], fifo_cfg;
	int pwm_res, pwm_limit, pwm_duty[PWM_OUTPUTS], fpwm_flags, adc_cfg, edge_cfg, wdt[3];
	double fpwm_freq, fpwm_duty[FPWM_OUTPUTS];
	unsigned short mdio22[MDIO_CHANNELS][32][32], mdio45_addr[MDIO_CHANNELS][32][32];
	struct { int used, key; unsigned short value; } mdio45[MDIO45_REGS];
	struct i2c_bus { unsigned char mem[256], ptr; } i2c, bb[BB_CHANNELS];
	unsigned int gpio_dir, gpio_out, gpiob_dir, gpiob_out;
	unsigned char spi_last[SPI_MAX], rs_rx[RS_MAX];
	int spi_last_sz, rs_rx_len;
	unsigned char rffe[RFFE_SLAVES][65536];
};

static struct device devices[DEVICES];
static struct device *handles[DEVICES] = { &devices[0], &devices[1] };

static const char *messages[] = { "Success", "No device", "Can't open device", "Can't set configuration",
	"Can't claim interface", "Can't set alternate setting", "Can't submit transfer", "Bulk out failed",
	"Bulk in failed", "Bulk in size mismatch", "Output buffer overflow", "I2C error", "Wrong tag code",
	"Wrong tag size", "Wrong parameters", "SPI disabled", "Feature not supported", "Timeout",
	"Device not initialized" };

#define TRACE(...) (debug_level > 0 ? fprintf(stderr, __VA_ARGS__), fputc('\n', stderr) : 0)

/* The device of an open handle, or NULL. */
static struct device *dev_of(void *h)
{
	int i;
	for (i = 0; i < DEVICES; i++)
		if (h == (void *)&handles[i] && devices[i].open)
			return &devices[i];
	return NULL;
}

static void defaults(struct device *d)
{
	int open = d->open;
	memset(d, 0, sizeof *d);
	d->open = open;
	d->pwm_limit = 255;
	d->pwm_res = 1;
}

void *sub_find_devices(void *prev)
{
	TRACE("sub_find_devices(%p)", prev);
	if (prev == NULL)
		return &devices[0];
	if (prev == (void *)&devices[0])
		return &devices[1];
	return NULL;
}

void *sub_open(void *dev)
{
	int i;
	TRACE("sub_open(%p)", dev);
	if (dev == NULL)
		dev = &devices[0];
	for (i = 0; i < DEVICES; i++) {
		if (dev == (void *)&devices[i]) {
			if (!devices[i].open) {
				devices[i].open = 1;
				defaults(&devices[i]);
			}
			return &handles[i];
		}
	}
	sub_errno = E_NODEV;
	return NULL;
}

int sub_close(void *h)
{
	struct device *d = dev_of(h);
	TRACE("sub_close(%p)", h);
	if (d == NULL)
		return E_PARAM;
	d->open = 0;
	return E_OK;
}

int sub_reset(void *h)
{
	struct device *d = dev_of(h);
	TRACE("sub_reset(%p)", h);
	if (d == NULL)
		return E_PARAM;
	defaults(d);
	return E_OK;
}

char *sub_strerror(int errnum)
{
	TRACE("sub_strerror(%d)", errnum);
	if (errnum < 0 || errnum > E_INIT)
		return "Unknown error";
	return (char *)messages[errnum];
}

int sub_set_debug_level(int level)
{
	TRACE("sub_set_debug_level(%d)", level);
	if (level < 0 || level > 3)
		return E_PARAM;
	debug_level = level;
	return E_OK;
}

int sub_i2c_config(void *h, int sa, int flags)
{
	struct device *d = dev_of(h);
	TRACE("sub_i2c_config(%p, %d, %d)", h, sa, flags);
	if (d == NULL)
		return E_PARAM;
	if (sa < 0 || sa > 127 || (flags & ~3))
		return E_PARAM;
	d->i2c_sa = sa;
	d->i2c_flags = flags;
	return E_OK;
}

int sub_i2c_start(void *h)
{
	TRACE("sub_i2c_start(%p)", h);
	return dev_of(h) ? E_OK : E_PARAM;
}

int sub_i2c_stop(void *h)
{
	TRACE("sub_i2c_stop(%p)", h);
	return dev_of(h) ? E_OK : E_PARAM;
}

int sub_bb_i2c_config(void *h, int mode, int stretch_ms)
{
	struct device *d = dev_of(h);
	TRACE("sub_bb_i2c_config(%p, %d, %d)", h, mode, stretch_ms);
	if (d == NULL)
		return E_PARAM;
	if ((mode != 0 && mode != 1 && mode != 3) || stretch_ms < 0)
		return E_PARAM;
	d->bb_mode = mode;
	d->bb_stretch = stretch_ms;
	return E_OK;
}

int sub_gpio_wdt_set(void *h, int timeout_ms, int dir, int out)
{
	struct device *d = dev_of(h);
	TRACE("sub_gpio_wdt_set(%p, %d, %d, %d)", h, timeout_ms, dir, out);
	if (d == NULL)
		return E_PARAM;
	if (timeout_ms < 0 || timeout_ms > 65535)
		return E_PARAM;
	d->wdt[0] = timeout_ms;
	d->wdt[1] = dir;
	d->wdt[2] = out;
	return E_OK;
}

/* cfg_get NULL: set the configuration; else read it. */
int sub_spi_config(void *h, int cfg_set, int *cfg_get)
{
	struct device *d = dev_of(h);
	TRACE("sub_spi_config(%p, %d, %p)", h, cfg_set, (void *)cfg_get);
	if (d == NULL)
		return E_PARAM;
	if (cfg_get) {
		*cfg_get = d->spi_cfg;
		return E_OK;
	}
	if (cfg_set < 0 || cfg_set > 0x7FFF)
		return E_PARAM;
	d->spi_cfg = cfg_set;
	return E_OK;
}

int sub_rs_set_config(void *h, int config, int baud)
{
	struct device *d = dev_of(h);
	TRACE("sub_rs_set_config(%p, %d, %d)", h, config, baud);
	if (d == NULL)
		return E_PARAM;
	if ((config & ~0xFF) || baud <= 0 || baud > 2000000)
		return E_PARAM;
	d->rs_cfg = config;
	d->rs_baud = baud;
	return E_OK;
}

int sub_rs_timing(void *h, int flags, int tx_space_us, int rx_msg_us, int rx_byte_us)
{
	struct device *d = dev_of(h);
	TRACE("sub_rs_timing(%p, %d, %d, %d, %d)", h, flags, tx_space_us, rx_msg_us, rx_byte_us);
	if (d == NULL)
		return E_PARAM;
	if ((flags & ~3) || tx_space_us < 0 || rx_msg_us < 0 || rx_byte_us < 0)
		return E_PARAM;
	d->rs_timing[0] = flags;
	d->rs_timing[1] = tx_space_us;
	d->rs_timing[2] = rx_msg_us;
	d->rs_timing[3] = rx_byte_us;
	return E_OK;
}

int sub_fifo_config(void *h, int config)
{
	struct device *d = dev_of(h);
	TRACE("sub_fifo_config(%p, %d)", h, config);
	if (d == NULL)
		return E_PARAM;
	if (config & ~0x313)
		return E_PARAM;
	d->fifo_cfg = config & ~0x100;
	if (config & 0x100)
		d->rs_rx_len = 0;
	return E_OK;
}

int sub_fpwm_config(void *h, double freq_hz, int flags)
{
	struct device *d = dev_of(h);
	TRACE("sub_fpwm_config(%p, %g, %d)", h, freq_hz, flags);
	if (d == NULL)
		return E_PARAM;
	if ((flags & ~0xA801) || freq_hz <= 0 || freq_hz > 1000000)
		return E_PARAM;
	d->fpwm_freq = freq_hz;
	d->fpwm_flags = flags;
	return E_OK;
}

int sub_fpwm_set(void *h, int n, double duty)
{
	struct device *d = dev_of(h);
	TRACE("sub_fpwm_set(%p, %d, %g)", h, n, duty);
	if (d == NULL)
		return E_PARAM;
	if (n < 0 || n >= FPWM_OUTPUTS || duty < 0 || duty > 100)
		return E_PARAM;
	d->fpwm_duty[n] = duty;
	return E_OK;
}

int sub_pwm_config(void *h, int res_us, int limit)
{
	struct device *d = dev_of(h);
	TRACE("sub_pwm_config(%p, %d, %d)", h, res_us, limit);
	if (d == NULL)
		return E_PARAM;
	if (res_us <= 0 || limit < 0 || limit > 255)
		return E_PARAM;
	d->pwm_res = res_us;
	d->pwm_limit = limit;
	return E_OK;
}

int sub_pwm_set(void *h, int n, int duty)
{
	struct device *d = dev_of(h);
	TRACE("sub_pwm_set(%p, %d, %d)", h, n, duty);
	if (d == NULL)
		return E_PARAM;
	if (n < 0 || n >= PWM_OUTPUTS || duty < 0 || duty > d->pwm_limit)
		return E_PARAM;
	d->pwm_duty[n] = duty;
	return E_OK;
}

int sub_adc_config(void *h, int flags)
{
	struct device *d = dev_of(h);
	TRACE("sub_adc_config(%p, %d)", h, flags);
	if (d == NULL)
		return E_PARAM;
	if (flags & ~0x80C0)
		return E_PARAM;
	d->adc_cfg = flags;
	return E_OK;
}

/* get NULL: set the configuration; else read it. */
int sub_edge_config(void *h, int set, int *get)
{
	struct device *d = dev_of(h);
	TRACE("sub_edge_config(%p, %d, %p)", h, set, (void *)get);
	if (d == NULL)
		return E_PARAM;
	if (get) {
		*get = d->edge_cfg;
		return E_OK;
	}
	if (set & ~0xFF)
		return E_PARAM;
	d->edge_cfg = set;
	return E_OK;
}

/* Clause 22: op 0x81 writes data to (phyad, regad), 0x82 reads it into *content. */
static int mdio22(struct device *d, int channel, int op, int phyad, int regad, int data, int *content)
{
	if (phyad < 0 || phyad > 31 || regad < 0 || regad > 31)
		return E_PARAM;
	if (op == 0x81) {
		if (data < 0 || data > 0xFFFF)
			return E_PARAM;
		d->mdio22[channel][phyad][regad] = data;
	} else if (op == 0x82 && content) {
		*content = d->mdio22[channel][phyad][regad];
	} else {
		return E_PARAM;
	}
	return E_OK;
}

/* Clause 45: op 0 sets the address register of (prtad, devad), 1 writes, 2 reads and advances the address, 3 reads. */
static int mdio45(struct device *d, int channel, int op, int prtad, int devad, int data, int *content)
{
	int i, key, free = -1;
	unsigned short *addr;
	if (prtad < 0 || prtad > 31 || devad < 0 || devad > 31 || op < 0 || op > 3 || (op > 1 && !content))
		return E_PARAM;
	if (op < 2 && (data < 0 || data > 0xFFFF))
		return E_PARAM;
	addr = &d->mdio45_addr[channel][prtad][devad];
	if (op == 0) {
		*addr = data;
		return E_OK;
	}
	key = ((channel * 32 + prtad) * 32 + devad) << 16 | *addr;
	for (i = 0; i < MDIO45_REGS; i++) {
		if (d->mdio45[i].used && d->mdio45[i].key == key)
			break;
		if (!d->mdio45[i].used && free < 0)
			free = i;
	}
	if (op == 1) {
		if (i == MDIO45_REGS) {
			if (free < 0)
				return E_OUTOVF;
			i = free;
			d->mdio45[i].used = 1;
			d->mdio45[i].key = key;
		}
		d->mdio45[i].value = data;
		return E_OK;
	}
	*content = i == MDIO45_REGS ? 0 : d->mdio45[i].value;
	if (op == 2)
		(*addr)++;
	return E_OK;
}

int sub_mdio22(void *h, int op, int phyad, int regad, int data, int *content)
{
	struct device *d = dev_of(h);
	TRACE("sub_mdio22(%p, %d, %d, %d, %d, %p)", h, op, phyad, regad, data, (void *)content);
	if (d == NULL)
		return E_PARAM;
	return mdio22(d, 0, op, phyad, regad, data, content);
}

int sub_mdio45(void *h, int op, int prtad, int devad, int data, int *content)
{
	struct device *d = dev_of(h);
	TRACE("sub_mdio45(%p, %d, %d, %d, %d, %p)", h, op, prtad, devad, data, (void *)content);
	if (d == NULL)
		return E_PARAM;
	return mdio45(d, 0, op, prtad, devad, data, content);
}

static int i2c_scan(int *slave_cnt, char *slave_buf)
{
	slave_buf[0] = I2C_SLAVE;
	*slave_cnt = 1;
	sub_i2c_status = 0;
	return E_OK;
}

/* Reads (write 0) or writes sz bytes at the slave's pointer, after ma_sz bytes of memory address set it. */
static int i2c_xfer(struct i2c_bus *bus, int write, int sa, int ma, int ma_sz, char *buf, int sz)
{
	int i;
	if (ma_sz < 0 || ma_sz > 4 || sz < 0)
		return E_PARAM;
	if (sa != I2C_SLAVE) {
		sub_i2c_status = 0x20;
		return E_I2C;
	}
	if (ma_sz > 0) {
		bus->ptr = ma;
	} else if (write && sz > 0) {
		bus->ptr = buf[0];
		buf++;
		sz--;
	}
	for (i = 0; i < sz; i++, bus->ptr++) {
		if (write)
			bus->mem[bus->ptr] = buf[i];
		else
			buf[i] = bus->mem[bus->ptr];
	}
	sub_i2c_status = 0;
	return E_OK;
}

int sub_i2c_scan(void *h, int *slave_cnt, char *slave_buf)
{
	struct device *d = dev_of(h);
	TRACE("sub_i2c_scan(%p, %p, %p)", h, (void *)slave_cnt, (void *)slave_buf);
	if (d == NULL)
		return E_PARAM;
	return i2c_scan(slave_cnt, slave_buf);
}

int sub_i2c_read(void *h, int sa, int ma, int ma_sz, char *buf, int sz)
{
	struct device *d = dev_of(h);
	TRACE("sub_i2c_read(%p, %d, %d, %d, %p, %d)", h, sa, ma, ma_sz, (void *)buf, sz);
	if (d == NULL)
		return E_PARAM;
	return i2c_xfer(&d->i2c, 0, sa, ma, ma_sz, buf, sz);
}

int sub_i2c_write(void *h, int sa, int ma, int ma_sz, char *buf, int sz)
{
	struct device *d = dev_of(h);
	TRACE("sub_i2c_write(%p, %d, %d, %d, %p, %d)", h, sa, ma, ma_sz, (void *)buf, sz);
	if (d == NULL)
		return E_PARAM;
	return i2c_xfer(&d->i2c, 1, sa, ma, ma_sz, buf, sz);
}

/* Records: slave address, 0 write / 1 read, byte count n, then n data bytes. */
int sub_i2c_hs_rw(void *h, int mcode, char *records, int sz)
{
	struct device *d = dev_of(h);
	int i, n, rc;
	TRACE("sub_i2c_hs_rw(%p, %d, %p, %d)", h, mcode, (void *)records, sz);
	if (d == NULL)
		return E_PARAM;
	if (mcode < 0x08 || mcode > 0x0F)
		return E_PARAM;
	for (i = 0; i < sz; i += 3 + n) {
		n = i + 2 < sz ? (unsigned char)records[i + 2] : 0;
		if (i + 3 + n > sz || (records[i + 1] != 0 && records[i + 1] != 1))
			return E_PARAM;
		rc = i2c_xfer(&d->i2c, records[i + 1] == 0, (unsigned char)records[i], 0, 0, records + i + 3, n);
		if (rc != E_OK)
			return rc;
	}
	return E_OK;
}

int sub_bb_i2c_scan(void *h, int channel, int *slave_cnt, char *slave_buf)
{
	struct device *d = dev_of(h);
	TRACE("sub_bb_i2c_scan(%p, %d, %p, %p)", h, channel, (void *)slave_cnt, (void *)slave_buf);
	if (d == NULL)
		return E_PARAM;
	if (channel < 0 || channel >= BB_CHANNELS)
		return E_PARAM;
	return i2c_scan(slave_cnt, slave_buf);
}

int sub_bb_i2c_read(void *h, int channel, int sa, int ma, int ma_sz, char *buf, int sz)
{
	struct device *d = dev_of(h);
	TRACE("sub_bb_i2c_read(%p, %d, %d, %d, %d, %p, %d)", h, channel, sa, ma, ma_sz, (void *)buf, sz);
	if (d == NULL)
		return E_PARAM;
	if (channel < 0 || channel >= BB_CHANNELS)
		return E_PARAM;
	return i2c_xfer(&d->bb[channel], 0, sa, ma, ma_sz, buf, sz);
}

/* The bits of set selected by mask go into the register; get, if given, receives the register. */
static int gpio_reg(unsigned int *reg, int set, int *get, int mask)
{
	*reg = (*reg & ~(unsigned int)mask) | ((unsigned int)set & (unsigned int)mask);
	if (get)
		*get = (int)*reg;
	return E_OK;
}

int sub_gpio_config(void *h, int set, int *get, int mask)
{
	struct device *d = dev_of(h);
	TRACE("sub_gpio_config(%p, %d, %p, %d)", h, set, (void *)get, mask);
	return d ? gpio_reg(&d->gpio_dir, set, get, mask) : E_PARAM;
}

int sub_gpio_write(void *h, int set, int *get, int mask)
{
	struct device *d = dev_of(h);
	TRACE("sub_gpio_write(%p, %d, %p, %d)", h, set, (void *)get, mask);
	return d ? gpio_reg(&d->gpio_out, set, get, mask) : E_PARAM;
}

int sub_gpiob_config(void *h, int set, int *get, int mask)
{
	struct device *d = dev_of(h);
	TRACE("sub_gpiob_config(%p, %d, %p, %d)", h, set, (void *)get, mask);
	return d ? gpio_reg(&d->gpiob_dir, set, get, mask) : E_PARAM;
}

int sub_gpiob_write(void *h, int set, int *get, int mask)
{
	struct device *d = dev_of(h);
	TRACE("sub_gpiob_write(%p, %d, %p, %d)", h, set, (void *)get, mask);
	return d ? gpio_reg(&d->gpiob_out, set, get, mask) : E_PARAM;
}

/* The shift register: in receives in_sz bytes of the transfer before, then the out_sz bytes of out (zeros without out) are kept. */
static int spi_shift(struct device *d, char *out_buf, int out_sz, char *in_buf, int in_sz)
{
	unsigned char last[SPI_MAX];
	int i, last_sz = d->spi_last_sz;
	if (!(d->spi_cfg & 0x40))
		return E_SPIDIS;
	if (out_sz < 0 || out_sz > SPI_MAX || in_sz < 0)
		return E_PARAM;
	memcpy(last, d->spi_last, last_sz);
	for (i = 0; i < out_sz; i++)
		d->spi_last[i] = out_buf ? out_buf[i] : 0;
	d->spi_last_sz = out_sz;
	for (i = 0; in_buf && i < in_sz; i++)
		in_buf[i] = i < last_sz ? last[i] : 0;
	return E_OK;
}

int sub_spi_transfer(void *h, char *out_buf, char *in_buf, int sz, int ss_config)
{
	struct device *d = dev_of(h);
	TRACE("sub_spi_transfer(%p, %p, %p, %d, %d)", h, (void *)out_buf, (void *)in_buf, sz, ss_config);
	if (d == NULL)
		return E_PARAM;
	if (ss_config < 0 || ss_config > 0x7F)
		return E_PARAM;
	return spi_shift(d, out_buf, sz, in_buf, sz);
}

int sub_spi_transfer_ess(void *h, char *out_buf, char *in_buf, int sz, char *ess)
{
	struct device *d = dev_of(h);
	TRACE("sub_spi_transfer_ess(%p, %p, %p, %d, \"%s\")", h, (void *)out_buf, (void *)in_buf, sz, ess ? ess : "");
	if (d == NULL)
		return E_PARAM;
	if (ess == NULL || ess[0] == 0)
		return E_PARAM;
	return spi_shift(d, out_buf, sz, in_buf, sz);
}

int sub_sdio_transfer(void *h, char *out_buf, char *in_buf, int out_sz, int in_sz, int ss_config)
{
	struct device *d = dev_of(h);
	TRACE("sub_sdio_transfer(%p, %p, %p, %d, %d, %d)", h, (void *)out_buf, (void *)in_buf, out_sz, in_sz, ss_config);
	if (d == NULL)
		return E_PARAM;
	if (ss_config < 0 || ss_config > 0x7F)
		return E_PARAM;
	return spi_shift(d, out_buf, out_sz, in_buf, in_sz);
}

/* Takes up to sz bytes from the receive buffer into buf; returns their count. */
static int rs_take(struct device *d, char *buf, int sz)
{
	int n = sz < d->rs_rx_len ? sz : d->rs_rx_len;
	memcpy(buf, d->rs_rx, n);
	memmove(d->rs_rx, d->rs_rx + n, d->rs_rx_len - n);
	d->rs_rx_len -= n;
	return n;
}

int sub_rs_xfer(void *h, char *tx, int tx_sz, char *rx, int rx_sz)
{
	struct device *d = dev_of(h);
	TRACE("sub_rs_xfer(%p, %p, %d, %p, %d)", h, (void *)tx, tx_sz, (void *)rx, rx_sz);
	if (d == NULL || tx_sz < 0 || rx_sz < 0) {
		sub_errno = E_PARAM;
		return -1;
	}
	if (tx_sz > RS_MAX - d->rs_rx_len) {
		sub_errno = E_OUTOVF;
		return -1;
	}
	memcpy(d->rs_rx + d->rs_rx_len, tx, tx_sz);
	d->rs_rx_len += tx_sz;
	return rs_take(d, rx, rx_sz);
}

int sub_fifo_read(void *h, char *buf, int sz, int to_ms)
{
	struct device *d = dev_of(h);
	TRACE("sub_fifo_read(%p, %p, %d, %d)", h, (void *)buf, sz, to_ms);
	if (d == NULL || sz < 0 || to_ms < 0) {
		sub_errno = E_PARAM;
		return -1;
	}
	if (!(d->fifo_cfg & 0x02))
		return 0;
	return rs_take(d, buf, sz);
}

static int adc_value(int mux, int *value)
{
	if (mux >= 0 && mux <= 7)
		*value = adc_inputs[mux];
	else if (mux == 9 || mux == 11)
		*value = adc_inputs[1] - adc_inputs[0];
	else if (mux == 13 || mux == 15)
		*value = adc_inputs[3] - adc_inputs[2];
	else if (mux >= 16 && mux <= 23 && mux != 17)
		*value = adc_inputs[mux - 16] - adc_inputs[1];
	else if (mux >= 24 && mux <= 29 && mux != 26)
		*value = adc_inputs[mux - 24] - adc_inputs[2];
	else if (mux == 30)
		*value = 450;
	else if (mux == 31)
		*value = 0;
	else
		return E_PARAM;
	return E_OK;
}

int sub_adc_read(void *h, int *data, int *mux, int reads)
{
	struct device *d = dev_of(h);
	int i;
	TRACE("sub_adc_read(%p, %p, %p, %d)", h, (void *)data, (void *)mux, reads);
	if (d == NULL)
		return E_PARAM;
	for (i = 0; i < reads; i++)
		if (adc_value(mux[i], &data[i]) != E_OK)
			return E_PARAM;
	return E_OK;
}

/* Frames of four ints: op, PHY or port address, register or device address, data; read frames get the value in data. */
int sub_mdio_xfer_ex(void *h, int channel, int count, int *frames)
{
	struct device *d = dev_of(h);
	int i, rc, *f;
	TRACE("sub_mdio_xfer_ex(%p, %d, %d, %p)", h, channel, count, (void *)frames);
	if (d == NULL)
		return E_PARAM;
	if (channel < 0 || channel >= MDIO_CHANNELS)
		return E_PARAM;
	for (i = 0; i < count; i++) {
		f = frames + 4 * i;
		if (f[0] == 0x81 || f[0] == 0x82)
			rc = mdio22(d, channel, f[0], f[1], f[2], f[3], &f[3]);
		else
			rc = mdio45(d, channel, f[0], f[1], f[2], f[3], &f[3]);
		if (rc != E_OK)
			return rc;
	}
	return E_OK;
}

int sub_rffe_xfer(void *h, int sa, int cmd, int reg, char *buf, int sz, int *parity)
{
	struct device *d = dev_of(h);
	int max_sz, max_reg, write;
	TRACE("sub_rffe_xfer(%p, %d, %d, %d, %p, %d, %p)", h, sa, cmd, reg, (void *)buf, sz, (void *)parity);
	if (d == NULL)
		return E_PARAM;
	switch (cmd) {
	case 0x80: max_sz = 1; max_reg = 0; write = 1; break;
	case 0x40: max_sz = 1; max_reg = 31; write = 1; break;
	case 0x60: max_sz = 1; max_reg = 31; write = 0; break;
	case 0x00: max_sz = 16; max_reg = 255; write = 1; break;
	case 0x20: max_sz = 16; max_reg = 255; write = 0; break;
	case 0x30: max_sz = 8; max_reg = 65535; write = 1; break;
	case 0x38: max_sz = 8; max_reg = 65535; write = 0; break;
	default: return E_PARAM;
	}
	if (sa < 0 || sa >= RFFE_SLAVES || sz < 1 || sz > max_sz || reg < 0 || reg > max_reg || reg + sz > 65536)
		return E_PARAM;
	if (write)
		memcpy(&d->rffe[sa][reg], buf, sz);
	else
		memcpy(buf, &d->rffe[sa][reg], sz);
	if (parity)
		*parity = 0;
	return E_OK;
}

int sub_usb_transfer(void *h, char *out, int out_sz, char *in, int in_sz, int to_ms)
{
	struct device *d = dev_of(h);
	int n = out_sz < in_sz ? out_sz : in_sz;
	TRACE("sub_usb_transfer(%p, %p, %d, %p, %d, %d)", h, (void *)out, out_sz, (void *)in, in_sz, to_ms);
	if (d == NULL || out_sz < 0 || in_sz < 0 || to_ms < 0) {
		sub_errno = E_PARAM;
		return -1;
	}
	memcpy(in, out, n);
	return n;
}

int sub_eep_read(void *h, int addr, char *buf, int sz)
{
	struct device *d = dev_of(h);
	int i;
	TRACE("sub_eep_read(%p, %d, %p, %d)", h, addr, (void *)buf, sz);
	if (d == NULL)
		return E_PARAM;
	if (addr < 0 || sz < 0 || addr + sz > EEP_SIZE)
		return E_PARAM;
	for (i = 0; i < sz; i++)
		buf[i] = (addr + i) & 0xFF;
	return E_OK;
}

int sub_sequence(void *h, char *seq, char *buf, int sz)
{
	struct device *d = dev_of(h);
	char *token, *end, *copy;
	long value;
	int n = 0, rc = E_OK;
	TRACE("sub_sequence(%p, \"%s\", %p, %d)", h, seq ? seq : "", (void *)buf, sz);
	if (d == NULL || seq == NULL) {
		sub_errno = E_PARAM;
		return -1;
	}
	copy = strdup(seq);
	for (token = strtok(copy, " \t"); token && rc == E_OK; token = strtok(NULL, " \t")) {
		value = strtol(token, &end, 16);
		if (*end != 0 || strlen(token) > 2 || value < 0)
			rc = E_PARAM;
		else if (n >= sz)
			rc = E_OUTOVF;
		else
			buf[n++] = (char)value;
	}
	free(copy);
	if (rc != E_OK) {
		sub_errno = rc;
		return -1;
	}
	return n;
}
