/*
 * Drives the Configure and Explore tabs through the shared Window fixture and checks the
 * registers, status bar and text boxes each click leaves behind. The first argument of Click is
 * the tab index in the order the tabs are added (0 Configure, 2 Explore), and trailing name and
 * text pairs fill text boxes before the button is pressed.
 */
using System.IO;
using System.Windows.Forms;
using NewTDAExplorer;
using Xunit;

/// <summary>
/// The Configure and Explore tabs, clicked as a user clicks them, against the stand-in's chip.
/// </summary>
public class ExploreTests : IClassFixture<Window>
{
    private readonly Window window;

    public ExploreTests(Window window)
    {
        this.window = window;
        // xUnit builds the class anew for each test, so every test starts from a reset chip
        // holding the six-byte message A5 3C 01 FF 00 81.
        window.Reset("A5 3C 01 FF 00 81");
    }

    [Fact]
    public void ConfigureWritesTheFileAndCountsVerifyErrors()
    {
        // IS takes the message that arrives once CHIP_MODE is self polling, so it does not read
        // back as written.
        string file = Path.GetTempFileName();
        // Six lines with one empty: the five non-empty ones give the 5 in the expected status
        // text.
        File.WriteAllLines(file, new[] { "10 5A", "", "02 01", "01 01", "03 00", "01 00" });
        window.Do(() => window.Get<Label>("File_label").Text = file);
        window.Do(() => window.Get<CheckBox>("ExecVerification").Checked = true);

        window.Click(0, "B_Configure");

        Assert.Equal("5 registers written, 1 verify errors", window.Get<StatusBarPanel>("TDA_Status").Text);
        Assert.Equal(0x5A, window.Chip((TDARegisters)0x10));
        Assert.Equal(1, ExplorerGUI.InterruptMask);
    }

    [Fact]
    public void WrittenRegisterReadsBack()
    {
        window.Click(2, "Write_Button", "Write_Addr", "21", "Write_Data", "c3");
        window.Click(2, "Read_Button", "Read_Addr", "21");

        // Hex typed in lower case reads back in upper case.
        Assert.Equal("C3", window.Text("Read_Data"));
    }

    [Fact]
    public void StatusReadoutsShowSerialAndRegisters()
    {
        window.Chip(TDARegisters.RSSI1, 0x42);
        // An sbyte of -1 shows as the two hex digits FF.
        window.Chip(TDARegisters.RSSI2, -1);
        window.Do(() => window.Get<TabControl>("tabControl1").SelectedIndex = 0);

        window.Click(2, "Read_SrNr");

        Assert.Equal("TDA0001", window.Text("Read_SrNr_Text"));
        Assert.Equal("42", window.Text("Read_RSSI1_Text"));
        Assert.Equal("FF", window.Text("Read_RSSI2_Text"));
        Assert.Equal("00", window.Text("Read_ISR_Text"));
    }

    [Fact]
    public void MeasurementShowsLastValueMeanAndDeviation()
    {
        window.Chip(TDARegisters.ASK, 0x10);

        // Three reads of 0x10 give mean 16 and deviation 0; ToString("F2") builds the expected
        // text in the current culture's format.
        window.Click(2, "Read_ASK", "ASK_Mes_Count", "3");
        window.Click(2, "Read_FSK", "FSK_Mes_Count", "1");

        Assert.Equal("10", window.Text("Read_ASK_Text"));
        Assert.Equal((16.0).ToString("F2"), window.Text("ask_average"));
        Assert.Equal((0.0).ToString("F2"), window.Text("ask_deviation"));
        // One value gives no deviation
        Assert.Equal(double.NaN.ToString("F2"), window.Text("fsk_deviation"));
    }

    [Fact]
    public void FifoShowsTheReceivedMessage()
    {
        window.Chip(TDARegisters.CHIP_MODE, (sbyte)TDAModes.SLAVE_MODE);

        window.Click(2, "Read_FIFO");

        // Each byte gets a leading space, and the combo box holds one binary item per byte while
        // showing the first, 0xA5.
        Assert.Equal(" A5 3C 01 FF 00 81", window.Text("FIFO_HEX_Text"));
        ComboBox bin = window.Get<ComboBox>("FIFO_BIN_Text");
        Assert.Equal(6, bin.Items.Count);
        Assert.Equal("10100101", bin.Text);
        Assert.Equal("10000001", bin.Items[5]);
    }

    [Fact]
    public void TracerLogsEachAccessUntilCleared()
    {
        window.Click(2, "Write_Button", "Write_Addr", "21", "Write_Data", "C3");
        window.Chip(TDARegisters.CHIP_MODE, (sbyte)TDAModes.SLAVE_MODE);
        window.Click(2, "Read_FIFO");

        // After the FIFO read the tracer boxes still show the write's address and data.
        Assert.Equal("21", window.Text("Trac_Addr"));
        Assert.Equal("C3", window.Text("Trac_Data"));
        window.Click(2, "Update_Tracer");
        // Dropping carriage returns and splitting on newlines makes the last entry the final log
        // line, so the log ends without a newline; the FIFO line has two spaces because the hex
        // text starts with one.
        string[] log = window.Text("Log_Window").Replace("\r", "").Split('\n');
        Assert.Equal("Write 21 C3", log[log.Length - 2]);
        Assert.Equal("FIFO  A5 3C 01 FF 00 81", log[log.Length - 1]);

        window.Click(2, "Clear_Log");
        window.Click(2, "Update_Tracer");
        Assert.Equal("", window.Text("Log_Window"));
    }
}
