/*
 * Declares COM-visible integer enums of hardware codes: ADC input and reference selection, bus
 * speed, UART and SPI settings, FIFO and PWM flags, MDIO and RFFE operation codes, and numeric
 * results. Many members use separate bit groups, so they combine by OR into one value.
 */
[assembly:System.Reflection.AssemblyVersionAttribute("1.6.0.0")]
namespace Talvodex {
    using System.Reflection;
    using System.Resources;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using Microsoft.VisualC;
    using Microsoft.Win32;

/// <summary>
/// Inputs use the low five bits, references bits 6 and 7, and Enable bit 15, so SingleEnded3 |
/// RefVcc | Enable = 3 + 64 + 32768 = 32835.
/// </summary>
[
    ComVisible(true)
]
public enum Adc
{
    GND = 31,
    VoltageInput11 = 30,
    DiffInput52 = 29,
    DiffInput42 = 28,
    DiffInput32 = 27,
    DiffInput12 = 25,
    DiffInput02 = 24,
    DiffInput71 = 23,
    DiffInput61 = 22,
    DiffInput51 = 21,
    DiffInput41 = 20,
    DiffInput31 = 19,
    DiffInput21 = 18,
    DiffInput01 = 16,
    DiffInput32Gain200X = 15,
    DiffInput32Gain10X = 13,
    DiffInput10Gain200X = 11,
    DiffInput10Gain10X = 9,
    SingleEnded7 = 7,
    SingleEnded6 = 6,
    SingleEnded5 = 5,
    SingleEnded4 = 4,
    SingleEnded3 = 3,
    SingleEnded2 = 2,
    SingleEnded1 = 1,
    SingleEnded0 = 0,
    Ref256 = 192,
    RefVcc = 64,
    Enable = 32768
}

[
    ComVisible(true)
]
public enum I2cSpeedMode
{
    Standard = 3,
    Fast = 1,
    FastPlus = 0
}

[
    ComVisible(true)
]
public enum Error
{
    Timeout = 17,
    Init = 18,
    NotSupppported = 16,
    SpiDis = 15,
    Param = 14,
    TagSize = 13,
    TagCode = 12,
    I2C = 11,
    OutOvf = 10,
    BulkInSz = 9,
    BulkIn = 8,
    BulkOut = 7,
    Submit = 6,
    Seta = 5,
    Claim = 4,
    SetConf = 3,
    Open = 2,
    NoDev = 1,
    /// <summary>
    /// Ok is zero and every other code is positive.
    /// </summary>
    Ok = 0,
}

[
    ComVisible(true)
]
public enum Fifo
{
    ReadFull = 0x0200,
    Clear = 0x0100,
    SelectI2C = 0x0010,
    SelectUart = 0x0002,
    SelectSpi = 0x0001
}

[
    ComVisible(true)
]
public enum PwmFlags
{
    /// <summary>
    /// Channel enables sit on bits 11, 13 and 15, and Enable on bit 0.
    /// </summary>
    PwmChannel2Enable = 0x0800,
    PwmChannel1Enable = 0x2000,
    PwmChannel0Enable = 0x8000,
    Enable = 0x0001
}

[
    ComVisible(true)
]
public enum GpioWdt
{
    GpioWdtStop = 2,
    GpioWdtExpired = 1,
}

[
    ComVisible(true)
]
public enum I2C
{
    Disable = 2,
    GeneralCallEnable = 1
}

[
    ComVisible(true)
]
public enum Mdio
{
    CfpMsaAccess = 0x80,
    Mdio45Read = 0x03,
    Mdio45Pria = 0x02,
    Mdio45Write = 0x01,
    Mdio45Addr = 0x00,
    /// <summary>
    /// Mdio22 codes carry bit 0x80, like CfpMsaAccess, while Mdio45 codes use 0 to 3.
    /// </summary>
    Mdio22Write = 0x81,
    Mdio22Read = 0x82,
}

[
    ComVisible(true)
]
public enum RFFE
{
    Register0Write = 0x80,
    ExtendedRegisterWriteLong = 0x30,
    ExtendedRegisterReadLong = 0x38,
    /// <summary>
    /// For the short forms, a read is its write plus 0x20: 0x00 to 0x20, 0x40 to 0x60.
    /// </summary>
    ExtendedRegisterWrite = 0x00,
    ExtendedRegisterRead = 0x20,
    RegisterWrite = 0x40,
    RegisterRead = 0x60,
}

[
    ComVisible(true)
]
public enum UartConfig
{
    RxAfterTx = 2,
    RxBeforeTx = 1,
    /// <summary>
    /// Char8 | ParityEven | Stop1 | TxEnable | RxEnable = 6 + 32 + 0 + 64 + 128 = 230.
    /// </summary>
    Stop2 = 8,
    Stop1 = 0,
    ParityOdd = 48,
    ParityEven = 32,
    ParityNone = 0,
    Char9 = 7,
    Char8 = 6,
    Char7 = 4,
    Char6 = 2,
    Char5 = 0,
    TxEnable = 64,
    RxEnable = 128
}

[
    ComVisible(true)
]
public enum Spi
{
    /// <summary>
    /// Slave-select values span 1 to 15 and overlap the clock and mode values, so ORing them into
    /// one value is ambiguous.
    /// </summary>
    SlaveSelectLow = 7,
    SlaveSelectHighAlt = 13,
    SlaveSelectHighImpedance = 8,
    SlaveSelectLowOutput = 5,
    SlaveSelectLowLowLowLowHigh = 4,
    SlaveSelectLowLowLowHigh = 3,
    SlaveSelectLowLowHigh = 2,
    SlaveSelectLowHigh = 1,
    SlaveSelectHighHighHighHighLow = 12,
    SlaveSelectHighHighHighLow = 11,
    SlaveSelectHighHighLow = 10,
    SlaveSelectHighLow = 9,
    SlaveSelectHigh = 15,
    /// <summary>
    /// Bit 128 marks the faster rate of each pair: 8 MHz is 128 against 4 MHz at 0.
    /// </summary>
    ClockRate125kHz = 3,
    ClockRate250kHz = 2,
    ClockRate500kHz = 130,
    ClockRate1MHz = 1,
    ClockRate2MHz = 129,
    ClockRate4MHz = 0,
    ClockRate8MHz = 128,
    MsbFirst = 0,
    LsbFirst = 32,
    Slave = 16,
    Enable = 64,
    SetupSmpl = 4,
    SmplSetup = 0,
    CpolFall = 8,
    CpolRise = 0
}

} // namespace Talvodex
