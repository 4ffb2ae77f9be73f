/*
 * Drives the Run tab: mode buttons, chip reset, the interrupt-mask check boxes and the messages
 * the chip delivers, all through one Window shared by the class's tests. Because the fixture is
 * shared, each test calls Reset first, optionally with the messages the chip should receive.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using NewTDAExplorer;
using Xunit;

/// <summary>
/// The Run tab: chip modes, reset, interrupt mask and the messages that the interrupt brings.
/// </summary>
public class RunTests : IClassFixture<Window>
{
    private readonly Window window;

    public RunTests(Window window)
    {
        this.window = window;
    }

    /// <summary>
    /// Polls every 20 ms until done returns true or the time runs out; a timeout returns quietly so
    /// the assertion that follows reports it.
    /// </summary>
    private void WaitFor(Func<bool> done, int milliseconds)
    {
        Stopwatch watch = Stopwatch.StartNew();
        while (!done() && watch.ElapsedMilliseconds < milliseconds)
        {
            Thread.Sleep(20);
        }
    }

    [Fact]
    public void ModeButtonsSetChipModeAndButtons()
    {
        window.Reset();

        window.Click(1, "SelfPolling_Button");

        Assert.Equal((sbyte)TDAModes.SELF_POLLING_MODE, window.Chip(TDARegisters.CHIP_MODE));
        Assert.Equal("SELF_POLLING_MODE", window.Get<StatusBarPanel>("TDA_Status").Text);
        // Entering self polling disables both receive-mode buttons and enables Sleep.
        Assert.False(window.Get<Button>("SelfPolling_Button").Enabled);
        Assert.False(window.Get<Button>("RunSlave_Button").Enabled);
        Assert.True(window.Get<Button>("Sleep_Button").Enabled);

        window.Click(1, "Sleep_Button");

        Assert.Equal((sbyte)TDAModes.RADIO_SLEEP_MODE, window.Chip(TDARegisters.CHIP_MODE));
        Assert.False(window.Get<Button>("Sleep_Button").Enabled);
    }

    [Fact]
    public void ResetBringsChipAndWindowBackToResetValues()
    {
        window.Reset();
        window.Click(1, "IS_MASK_Bit3");
        window.Click(1, "RunSlave_Button");
        // Bit 3 checked gives IM 1 << 3 = 0x08.
        Assert.Equal(0x08, window.Chip(TDARegisters.IM));

        window.Click(1, "Reset_Button");

        // Reset clears the chip registers, the static InterruptMask and the check box alike.
        Assert.Equal(0, window.Chip(TDARegisters.IM));
        Assert.Equal(0, window.Chip(TDARegisters.CHIP_MODE));
        Assert.Equal(0, ExplorerGUI.InterruptMask);
        Assert.False(window.Get<CheckBox>("IS_MASK_Bit3").Checked);
        Assert.Equal("RADIO_SLEEP_MODE", window.Get<StatusBarPanel>("TDA_Status").Text);
    }

    [Fact]
    public void ReceivedMessagesAreShownAndCounted()
    {
        window.Reset("A5 3C 01", "0F 12");

        window.Click(1, "SelfPolling_Button");
        // Waits up to 10 s for both messages to be counted; the boxes then show the later one,
        // 0x0F = 00001111 and 0x12 = 00010010.
        WaitFor(() => window.Text("Message_Nr") == "2", 10000);

        Assert.Equal("2", window.Text("Message_Nr"));
        Assert.Equal(" 0F 12", window.Text("Mess_Con_hex"));
        Assert.Equal(" 00001111 00010010", window.Text("Mess_Con_Bin"));
        Assert.Equal("00000001", window.Text("ISR_Text"));
    }

    [Fact]
    public void MaskedBitStopsTheInterrupt()
    {
        window.Reset("A5 3C 01");

        window.Click(1, "IS_MASK_Bit0");
        window.Click(1, "RunSlave_Button");
        // Checking bit 0 sets IM to 1, and after 1.5 s no message has been counted.
        Thread.Sleep(1500);

        Assert.Equal("0", window.Text("Message_Nr"));
        Assert.Equal(1, window.Chip(TDARegisters.IM));
        // The message came all the same
        Assert.Equal("00000001", window.Text("ISR_Text"));
    }
}
