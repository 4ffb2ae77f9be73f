/*
 * Checks start-up: a fresh Window reports the adapter open and the chip asleep, and TDACom on its
 * own writes, reads back and resets a register.
 */
using System.Windows.Forms;
using DeviceCom;
using Xunit;

public class StartTests
{
    [Fact]
    public void WindowOpensAdapterAndShowsChipMode()
    {
        using (Window window = new Window())
        {
            Assert.Equal("USB adapter open", window.Get<StatusBarPanel>("USB_State").Text);
            Assert.Equal("RADIO_SLEEP_MODE", window.Get<StatusBarPanel>("TDA_Status").Text);
        }
    }

    [Fact]
    public unsafe void RegisterWrittenReadsBackAndResetClearsIt()
    {
        TDACom tda = new TDACom();
        tda.OpenUSBConnection();
        // ActivateMPSSE is called, and must succeed, before any register access.
        Assert.True(tda.ActivateMPSSE());
        sbyte data = 0;

        Assert.Equal((int)Programmer_Status.OPERATION_PASSED, tda.WriteRegister(0x10, 0x5A));
        Assert.Equal((int)Programmer_Status.OPERATION_PASSED, tda.ReadRegister(0x10, &data));
        Assert.Equal(0x5A, data);

        // ResetTDA returns register 0x10 from 0x5A to 0.
        tda.ResetTDA();
        tda.ReadRegister(0x10, &data);
        Assert.Equal(0, data);
    }
}
