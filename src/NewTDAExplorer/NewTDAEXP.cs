/*
 * Holds the program's native bindings, shared state and enums. Module declares the FTD2XX driver
 * functions for the device list, channel opening, MPSSE writes and reads and the interrupt wait.
 * It also declares an unmanaged allocator for TDACom's buffers and keeps the running sums that the
 * deviation measurement uses. Main starts the window with an SPI clock of 1000 kHz. The enums name
 * the driver status, the results of TDACom's methods, the chip modes and the chip's registers.
 */
using System;
using System.Runtime.InteropServices;

class Module
{
    [DllImport("FTD2XX.dll", EntryPoint = "FT_W32_CloseHandle", SetLastError = true,
        CharSet = CharSet.Ansi, ExactSpelling = false,
        CallingConvention = CallingConvention.StdCall)]
    public unsafe static extern int FT_W32_CloseHandle(void* ftHandle);
    /// <summary>
    /// InterruptThread passes null for the overlapped structure; _OVERLAPPED is declared only as
    /// that pointer type.
    /// </summary>
    [DllImport("FTD2XX.dll", EntryPoint = "FT_W32_WaitCommEvent", SetLastError = true,
        CharSet = CharSet.Ansi, ExactSpelling = false,
        CallingConvention = CallingConvention.StdCall)]
    public unsafe static extern int FT_W32_WaitCommEvent(void* ftHandle, uint* lpdwEvent, [In, Out] _OVERLAPPED* lpOverlapped);
    [DllImport("FTD2XX.dll", EntryPoint = "FT_W32_SetCommMask", SetLastError = true,
        CharSet = CharSet.Ansi, ExactSpelling = false,
        CallingConvention = CallingConvention.StdCall)]
    public unsafe static extern int FT_W32_SetCommMask(void* ftHandle, uint ulEventMask);
    [DllImport("FTD2XX.dll", EntryPoint = "FT_Read", SetLastError = true,
        CharSet = CharSet.Ansi, ExactSpelling = false,
        CallingConvention = CallingConvention.StdCall)]
    public unsafe static extern uint FT_Read(void* ftHandle, void* lpBuffer, uint dwBytesToRead, uint* lpBytesReturned);
    [DllImport("FTD2XX.dll", EntryPoint = "FT_SetBitMode", SetLastError = true,
        CharSet = CharSet.Ansi, ExactSpelling = false,
        CallingConvention = CallingConvention.StdCall)]
    public unsafe static extern uint FT_SetBitMode(void* ftHandle, byte ucMask, byte ucEnable); 
    /// <summary>
    /// OpenChannel passes a zero-terminated serial number as the name, together with the
    /// open-by-serial-number flag.
    /// </summary>
    [DllImport("FTD2XX.dll", EntryPoint = "FT_W32_CreateFile", SetLastError = true,
        CharSet = CharSet.Ansi, ExactSpelling = false,
        CallingConvention = CallingConvention.StdCall)]
    public unsafe static extern void* FT_W32_CreateFile([In] sbyte* lpszName, uint dwAccess, uint dwShareMode, [In, Out] _SECURITY_ATTRIBUTES* lpSecurityAttributes, uint dwCreate, uint dwAttrsAndFlags, void* hTemplate);
    /// <summary>
    /// TransferSPI polls this until the bytes it clocked in are in the receive queue.
    /// </summary>
    [DllImport("FTD2XX.dll", EntryPoint = "FT_GetQueueStatus", SetLastError = true,
        CharSet = CharSet.Ansi, ExactSpelling = false,
        CallingConvention = CallingConvention.StdCall)]
    public unsafe static extern uint FT_GetQueueStatus(void* ftHandle, [In, Out] uint* lpdwAmountInRxQueue);
    [DllImport("FTD2XX.dll", EntryPoint = "FT_Write", SetLastError = true,
        CharSet = CharSet.Ansi, ExactSpelling = false,
        CallingConvention = CallingConvention.StdCall)]
    public unsafe static extern uint FT_Write(void* ftHandle, void* lpBuffer, uint dwBytesToWrite, [In, Out] uint* lpBytesWritten);
    [DllImport("FTD2XX.dll", EntryPoint = "FT_GetDeviceInfo", SetLastError = true,
        CharSet = CharSet.Ansi, ExactSpelling = false,
        CallingConvention = CallingConvention.StdCall)]

    public unsafe static extern uint FT_GetDeviceInfo(void* ftHandle, [In, Out] uint* lpdwType, [In, Out] uint* lpdwID, [In, Out] sbyte* pcSerialNumber, [In, Out] sbyte* pcDescription, void* pvDummy);
    /// <summary>
    /// The array must have room for the count that FT_CreateDeviceInfoList returned, which
    /// ListAllDevices calls first.
    /// </summary>
    [DllImport("FTD2XX.dll", EntryPoint = "FT_GetDeviceInfoList", SetLastError = true,
        CharSet = CharSet.Ansi, ExactSpelling = false,
        CallingConvention = CallingConvention.StdCall)]
    public unsafe static extern uint FT_GetDeviceInfoList([In, Out] _ft_device_list_info_node* pDest, [In, Out] uint* lpdwNumDevs);
    [DllImport("kernel32.dll", EntryPoint = "Sleep", SetLastError = true,
        CharSet = CharSet.Ansi, ExactSpelling = false,
        CallingConvention = CallingConvention.StdCall)]
    public unsafe static extern void Sleep(uint dwMilliseconds);
    [DllImport("FTD2XX.dll", EntryPoint = "FT_CreateDeviceInfoList", SetLastError = true,
        CharSet = CharSet.Ansi, ExactSpelling = false,
        CallingConvention = CallingConvention.StdCall)]
    public unsafe static extern uint FT_CreateDeviceInfoList([In, Out] uint* lpdwNumDevs);
    /// <summary>
    /// Returns unmanaged memory; TDACom uses it for its counters and its 26-byte command buffer.
    /// </summary>
    [DllImport("msvcrt.dll", EntryPoint = "??2@YAPAXI@Z", SetLastError = true,
        CharSet = CharSet.Ansi, ExactSpelling = false,
        CallingConvention = CallingConvention.Cdecl)]
    public unsafe static extern void* @new(UInt32 size);

    // Running sums of ExplorerGUI.StandardAbweichung
    public static int sumquatval;
    public static int sumval;
    /// <summary>
    /// nummeas is n, sumval the sum and sumquatval the sum of squares. Measure clears all three
    /// before each run.
    /// </summary>
    public static int nummeas;

    [STAThread]
    static void Main()
    {
        // 1000 kHz gives a clock divisor of 5 in ExplorerGUI_Load.
        System.Windows.Forms.Application.Run(new NewTDAExplorer.ExplorerGUI(1000));
    }
}

public enum FT_STATUS
{
    /// <summary>
    /// Driver calls report FT_OK as 0. TDACom holds FT_OTHER_ERROR in its status until its first
    /// driver call.
    /// </summary>
    FT_OK = 0,
    FT_OTHER_ERROR = 18
}

public enum Programmer_Status
{
    /// <summary>
    /// TDACom's methods return these as int, and the window stores them in Status.
    /// </summary>
    OPERATION_PASSED,
    ERR_USB_WRITE_FAILED,
    ERR_USB_READ_FAILED
}

/// <summary>
/// Values of the chip-mode register.
/// </summary>
public enum TDAModes
{
    RADIO_SLEEP_MODE = 0,
    SELF_POLLING_MODE = 1,
    SLAVE_MODE = 2
}

/// <summary>
/// Register addresses of the TDA5230 as this program uses them. IS is cleared when read, a set
/// bit in IM masks that interrupt.
/// </summary>
public enum TDARegisters
{
    CHIP_MODE = 0x01,
    IM = 0x02,
    IS = 0x03,
    RSSI1 = 0x04,
    RSSI2 = 0x05,
    ASK = 0x06,
    FSK = 0x07
}

public struct _OVERLAPPED
{
}

public struct _SECURITY_ATTRIBUTES
{
}

/// <summary>
/// One entry of FT_GetDeviceInfoList.
/// </summary>
public unsafe struct _ft_device_list_info_node
{
    /// <summary>
    /// The fields follow the driver's record in order and size, since FT_GetDeviceInfoList writes
    /// whole entries into this array. SerialNumber holds 16 bytes and Description 64.
    /// </summary>
    public uint Flags;
    public uint Type;
    public uint ID;
    public uint LocId;
    public fixed sbyte SerialNumber[16];
    public fixed sbyte Description[64];
    public void* ftHandle;
}
/// <summary>
/// InterruptThread.OnInterrupt uses this, and TDA_Interrupt uses it to invoke itself on the
/// window's thread.
/// </summary>
public delegate void InterruptEventHandler();

namespace NewTDAExplorer
{
    /// <summary>
    /// onCount uses this to call TimerThread.Count.
    /// </summary>
    public delegate void IntCount();
}
