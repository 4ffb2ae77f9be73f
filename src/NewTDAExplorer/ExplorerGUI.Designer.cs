namespace NewTDAExplorer
{
	public partial class ExplorerGUI
	{
		/// <summary>
		/// Creates the controls of the four tabs and the status bar and wires their events.
		/// </summary>
		private void InitializeComponent()
		{
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabConfigure = new System.Windows.Forms.TabPage();
			this.tabRun = new System.Windows.Forms.TabPage();
			this.tabExplore = new System.Windows.Forms.TabPage();
			this.tabAbout = new System.Windows.Forms.TabPage();
			this.label3 = new System.Windows.Forms.Label();
			this.File_label = new System.Windows.Forms.Label();
			this.File_Open = new System.Windows.Forms.Button();
			this.ExecVerification = new System.Windows.Forms.CheckBox();
			this.B_Configure = new System.Windows.Forms.Button();
			this.Sleep_Button = new System.Windows.Forms.Button();
			this.SelfPolling_Button = new System.Windows.Forms.Button();
			this.RunSlave_Button = new System.Windows.Forms.Button();
			this.Reset_Button = new System.Windows.Forms.Button();
			this.Interrupt_LED = new System.Windows.Forms.Label();
			this.IS_Mask_Group = new System.Windows.Forms.GroupBox();
			this.IS_MASK_Bit7 = new System.Windows.Forms.CheckBox();
			this.IS_MASK_Bit6 = new System.Windows.Forms.CheckBox();
			this.IS_MASK_Bit5 = new System.Windows.Forms.CheckBox();
			this.IS_MASK_Bit4 = new System.Windows.Forms.CheckBox();
			this.IS_MASK_Bit3 = new System.Windows.Forms.CheckBox();
			this.IS_MASK_Bit2 = new System.Windows.Forms.CheckBox();
			this.IS_MASK_Bit1 = new System.Windows.Forms.CheckBox();
			this.IS_MASK_Bit0 = new System.Windows.Forms.CheckBox();
			this.label13 = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.label15 = new System.Windows.Forms.Label();
			this.label16 = new System.Windows.Forms.Label();
			this.label17 = new System.Windows.Forms.Label();
			this.label18 = new System.Windows.Forms.Label();
			this.label19 = new System.Windows.Forms.Label();
			this.label20 = new System.Windows.Forms.Label();
			this.label25 = new System.Windows.Forms.Label();
			this.ISR_Text = new System.Windows.Forms.TextBox();
			this.label33 = new System.Windows.Forms.Label();
			this.Message_Nr = new System.Windows.Forms.TextBox();
			this.label35 = new System.Windows.Forms.Label();
			this.Mess_Con_hex = new System.Windows.Forms.TextBox();
			this.label37 = new System.Windows.Forms.Label();
			this.Mess_Con_Bin = new System.Windows.Forms.TextBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.Read_Addr = new System.Windows.Forms.TextBox();
			this.Read_Data = new System.Windows.Forms.TextBox();
			this.Read_Button = new System.Windows.Forms.Button();
			this.Write_Addr = new System.Windows.Forms.TextBox();
			this.Write_Data = new System.Windows.Forms.TextBox();
			this.Write_Button = new System.Windows.Forms.Button();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.Read_SrNr = new System.Windows.Forms.Button();
			this.Read_SrNr_Text = new System.Windows.Forms.TextBox();
			this.Read_ISR = new System.Windows.Forms.Button();
			this.Read_ISR_Text = new System.Windows.Forms.TextBox();
			this.Read_RSSI1 = new System.Windows.Forms.Button();
			this.Read_RSSI1_Text = new System.Windows.Forms.TextBox();
			this.Read_RSSI2 = new System.Windows.Forms.Button();
			this.Read_RSSI2_Text = new System.Windows.Forms.TextBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.Read_FIFO = new System.Windows.Forms.Button();
			this.label40 = new System.Windows.Forms.Label();
			this.FIFO_HEX_Text = new System.Windows.Forms.TextBox();
			this.label42 = new System.Windows.Forms.Label();
			this.FIFO_BIN_Text = new System.Windows.Forms.ComboBox();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.Read_ASK = new System.Windows.Forms.Button();
			this.Read_FSK = new System.Windows.Forms.Button();
			this.label31 = new System.Windows.Forms.Label();
			this.ASK_Mes_Count = new System.Windows.Forms.TextBox();
			this.FSK_Mes_Count = new System.Windows.Forms.TextBox();
			this.label39 = new System.Windows.Forms.Label();
			this.Read_ASK_Text = new System.Windows.Forms.TextBox();
			this.Read_FSK_Text = new System.Windows.Forms.TextBox();
			this.label11 = new System.Windows.Forms.Label();
			this.ask_average = new System.Windows.Forms.TextBox();
			this.fsk_average = new System.Windows.Forms.TextBox();
			this.label12 = new System.Windows.Forms.Label();
			this.ask_deviation = new System.Windows.Forms.TextBox();
			this.fsk_deviation = new System.Windows.Forms.TextBox();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.Log_Window = new System.Windows.Forms.TextBox();
			this.label36 = new System.Windows.Forms.Label();
			this.Trac_Addr = new System.Windows.Forms.TextBox();
			this.label10 = new System.Windows.Forms.Label();
			this.Trac_Data = new System.Windows.Forms.TextBox();
			this.Update_Tracer = new System.Windows.Forms.Button();
			this.Clear_Log = new System.Windows.Forms.Button();
			this.richTextBox1 = new System.Windows.Forms.RichTextBox();
			this.statusBar1 = new System.Windows.Forms.StatusBar();
			this.TDA_Status = new System.Windows.Forms.StatusBarPanel();
			this.USB_State = new System.Windows.Forms.StatusBarPanel();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();

			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);

			this.tabConfigure.Text = "Configure";

			this.tabRun.Text = "Run";
			this.tabRun.Paint += new System.Windows.Forms.PaintEventHandler(this.tabRun_Paint);

			this.tabExplore.Text = "Explore";

			this.tabAbout.Text = "About";

			this.label3.SetBounds(16, 20, 420, 16);
			this.label3.Text = "Configuration file (a line for each register: address value, in hex)";

			this.File_label.SetBounds(16, 42, 420, 20);
			this.File_label.Text = "";
			this.File_label.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;

			this.File_Open.SetBounds(444, 40, 90, 24);
			this.File_Open.Text = "Open...";
			this.File_Open.Click += new System.EventHandler(this.File_Open_Click);

			this.ExecVerification.SetBounds(16, 76, 260, 20);
			this.ExecVerification.Text = "Verify each register after writing it";
			this.ExecVerification.CheckedChanged += new System.EventHandler(this.ExecuteVerification_CheckedChanged);

			this.B_Configure.SetBounds(16, 106, 110, 26);
			this.B_Configure.Text = "Configure";
			this.B_Configure.Click += new System.EventHandler(this.B_Configure_Click);

			this.Sleep_Button.SetBounds(16, 16, 110, 26);
			this.Sleep_Button.Text = "Sleep";
			this.Sleep_Button.Click += new System.EventHandler(this.Sleep_Button_Click);

			this.SelfPolling_Button.SetBounds(16, 48, 110, 26);
			this.SelfPolling_Button.Text = "Self polling";
			this.SelfPolling_Button.Click += new System.EventHandler(this.SelfPolling_Button_Click);

			this.RunSlave_Button.SetBounds(16, 80, 110, 26);
			this.RunSlave_Button.Text = "Slave";
			this.RunSlave_Button.Click += new System.EventHandler(this.RunSlave_Button_Click);

			this.Reset_Button.SetBounds(16, 112, 110, 26);
			this.Reset_Button.Text = "Reset chip";
			this.Reset_Button.Click += new System.EventHandler(this.Reset_Button_Click);

			this.Interrupt_LED.SetBounds(140, 20, 60, 20);
			this.Interrupt_LED.Text = "IRQ";
			this.Interrupt_LED.BackColor = System.Drawing.Color.Gainsboro;
			this.Interrupt_LED.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Interrupt_LED.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

			this.IS_Mask_Group.SetBounds(240, 4, 150, 54);
			this.IS_Mask_Group.Text = "Interrupt mask";

			this.IS_MASK_Bit7.SetBounds(15, 26, 14, 14);
			this.IS_MASK_Bit7.Tag = "7";
			this.IS_MASK_Bit7.Click += new System.EventHandler(this.IS_MASK_Click);

			this.IS_MASK_Bit6.SetBounds(31, 26, 14, 14);
			this.IS_MASK_Bit6.Tag = "6";
			this.IS_MASK_Bit6.Click += new System.EventHandler(this.IS_MASK_Click);

			this.IS_MASK_Bit5.SetBounds(47, 26, 14, 14);
			this.IS_MASK_Bit5.Tag = "5";
			this.IS_MASK_Bit5.Click += new System.EventHandler(this.IS_MASK_Click);

			this.IS_MASK_Bit4.SetBounds(63, 26, 14, 14);
			this.IS_MASK_Bit4.Tag = "4";
			this.IS_MASK_Bit4.Click += new System.EventHandler(this.IS_MASK_Click);

			this.IS_MASK_Bit3.SetBounds(79, 26, 14, 14);
			this.IS_MASK_Bit3.Tag = "3";
			this.IS_MASK_Bit3.Click += new System.EventHandler(this.IS_MASK_Click);

			this.IS_MASK_Bit2.SetBounds(95, 26, 14, 14);
			this.IS_MASK_Bit2.Tag = "2";
			this.IS_MASK_Bit2.Click += new System.EventHandler(this.IS_MASK_Click);

			this.IS_MASK_Bit1.SetBounds(111, 26, 14, 14);
			this.IS_MASK_Bit1.Tag = "1";
			this.IS_MASK_Bit1.Click += new System.EventHandler(this.IS_MASK_Click);

			this.IS_MASK_Bit0.SetBounds(127, 26, 14, 14);
			this.IS_MASK_Bit0.Tag = "0";
			this.IS_MASK_Bit0.Click += new System.EventHandler(this.IS_MASK_Click);

			this.label13.SetBounds(385, 65, 150, 15);
			this.label13.Text = "Bit 0: message received";

			this.label14.SetBounds(385, 78, 150, 15);
			this.label14.Text = "Bit 1";

			this.label15.SetBounds(385, 91, 150, 15);
			this.label15.Text = "Bit 2";

			this.label16.SetBounds(385, 104, 150, 15);
			this.label16.Text = "Bit 3";

			this.label17.SetBounds(385, 117, 150, 15);
			this.label17.Text = "Bit 4";

			this.label18.SetBounds(385, 130, 150, 15);
			this.label18.Text = "Bit 5";

			this.label19.SetBounds(385, 143, 150, 15);
			this.label19.Text = "Bit 6";

			this.label20.SetBounds(385, 156, 150, 15);
			this.label20.Text = "Bit 7";

			this.label25.SetBounds(140, 188, 110, 16);
			this.label25.Text = "Interrupt status";

			this.ISR_Text.SetBounds(255, 185, 112, 20);

			this.label33.SetBounds(16, 222, 80, 16);
			this.label33.Text = "Messages";

			this.Message_Nr.SetBounds(100, 219, 60, 20);
			this.Message_Nr.Text = "0";

			this.label35.SetBounds(16, 250, 80, 16);
			this.label35.Text = "Hex";

			this.Mess_Con_hex.SetBounds(100, 247, 430, 20);

			this.label37.SetBounds(16, 278, 80, 16);
			this.label37.Text = "Binary";

			this.Mess_Con_Bin.SetBounds(100, 275, 430, 20);

			this.groupBox1.SetBounds(8, 6, 190, 90);
			this.groupBox1.Text = "Register";

			this.label1.SetBounds(10, 18, 45, 14);
			this.label1.Text = "Address";

			this.label2.SetBounds(60, 18, 45, 14);
			this.label2.Text = "Data";

			this.Read_Addr.SetBounds(10, 34, 40, 20);

			this.Read_Data.SetBounds(60, 34, 40, 20);

			this.Read_Button.SetBounds(110, 32, 70, 23);
			this.Read_Button.Text = "Read";
			this.Read_Button.Click += new System.EventHandler(this.Read_Button_Click);

			this.Write_Addr.SetBounds(10, 60, 40, 20);

			this.Write_Data.SetBounds(60, 60, 40, 20);

			this.Write_Button.SetBounds(110, 58, 70, 23);
			this.Write_Button.Text = "Write";
			this.Write_Button.Click += new System.EventHandler(this.Write_Button_Click);

			this.groupBox2.SetBounds(204, 6, 152, 126);
			this.groupBox2.Text = "Status";

			this.Read_SrNr.SetBounds(8, 18, 60, 23);
			this.Read_SrNr.Text = "Serial";
			this.Read_SrNr.Click += new System.EventHandler(this.Read_SrNr_Click);

			this.Read_SrNr_Text.SetBounds(74, 19, 70, 20);

			this.Read_ISR.SetBounds(8, 44, 60, 23);
			this.Read_ISR.Text = "IS";
			this.Read_ISR.Click += new System.EventHandler(this.Read_ISR_Click);

			this.Read_ISR_Text.SetBounds(74, 45, 70, 20);

			this.Read_RSSI1.SetBounds(8, 70, 60, 23);
			this.Read_RSSI1.Text = "RSSI1";
			this.Read_RSSI1.Click += new System.EventHandler(this.Read_RSSI1_Click);

			this.Read_RSSI1_Text.SetBounds(74, 71, 70, 20);

			this.Read_RSSI2.SetBounds(8, 96, 60, 23);
			this.Read_RSSI2.Text = "RSSI2";
			this.Read_RSSI2.Click += new System.EventHandler(this.Read_RSSI2_Click);

			this.Read_RSSI2_Text.SetBounds(74, 97, 70, 20);

			this.groupBox3.SetBounds(362, 6, 180, 126);
			this.groupBox3.Text = "FIFO";

			this.Read_FIFO.SetBounds(8, 18, 90, 23);
			this.Read_FIFO.Text = "Read FIFO";
			this.Read_FIFO.Click += new System.EventHandler(this.ReadFIFO_Click);

			this.label40.SetBounds(8, 50, 40, 14);
			this.label40.Text = "Hex";

			this.FIFO_HEX_Text.SetBounds(50, 47, 122, 20);

			this.label42.SetBounds(8, 78, 40, 14);
			this.label42.Text = "Binary";

			this.FIFO_BIN_Text.SetBounds(50, 75, 122, 21);

			this.groupBox4.SetBounds(8, 136, 260, 196);
			this.groupBox4.Text = "ASK / FSK";
			this.groupBox4.Paint += new System.Windows.Forms.PaintEventHandler(this.groupBox4_Paint);

			this.Read_ASK.SetBounds(110, 20, 66, 23);
			this.Read_ASK.Text = "ASK";
			this.Read_ASK.Click += new System.EventHandler(this.Read_ASK_Click);

			this.Read_FSK.SetBounds(184, 20, 66, 23);
			this.Read_FSK.Text = "FSK";
			this.Read_FSK.Click += new System.EventHandler(this.Read_FSK_Click);

			this.label31.SetBounds(8, 65, 94, 14);
			this.label31.Text = "Measurements";

			this.ASK_Mes_Count.SetBounds(110, 62, 66, 20);
			this.ASK_Mes_Count.Text = "10";

			this.FSK_Mes_Count.SetBounds(184, 62, 66, 20);
			this.FSK_Mes_Count.Text = "10";

			this.label39.SetBounds(8, 97, 94, 14);
			this.label39.Text = "Last value";

			this.Read_ASK_Text.SetBounds(110, 94, 66, 20);

			this.Read_FSK_Text.SetBounds(184, 94, 66, 20);

			this.label11.SetBounds(8, 129, 94, 14);
			this.label11.Text = "Mean";

			this.ask_average.SetBounds(110, 126, 66, 20);

			this.fsk_average.SetBounds(184, 126, 66, 20);

			this.label12.SetBounds(8, 161, 94, 14);
			this.label12.Text = "Deviation";

			this.ask_deviation.SetBounds(110, 158, 66, 20);

			this.fsk_deviation.SetBounds(184, 158, 66, 20);

			this.groupBox5.SetBounds(276, 136, 266, 196);
			this.groupBox5.Text = "Tracer";

			this.Log_Window.SetBounds(8, 18, 250, 112);
			this.Log_Window.Multiline = true;
			this.Log_Window.ReadOnly = true;
			this.Log_Window.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;

			this.label36.SetBounds(8, 139, 50, 14);
			this.label36.Text = "Address";

			this.Trac_Addr.SetBounds(60, 136, 40, 20);

			this.label10.SetBounds(110, 139, 36, 14);
			this.label10.Text = "Data";

			this.Trac_Data.SetBounds(150, 136, 40, 20);

			this.Update_Tracer.SetBounds(8, 164, 90, 23);
			this.Update_Tracer.Text = "Show log";
			this.Update_Tracer.Click += new System.EventHandler(this.Update_Tracer_Click);

			this.Clear_Log.SetBounds(106, 164, 90, 23);
			this.Clear_Log.Text = "Clear log";
			this.Clear_Log.Click += new System.EventHandler(this.Clear_Log_Click);

			this.richTextBox1.SetBounds(8, 8, 526, 120);
			this.richTextBox1.Text = "NewTDAExplorer drives a TDA5230 receiver over SPI through a dual-channel FTDI USB adapter: it configures the chip from a register file, runs it in its receive modes and shows the messages it receives, and reads and writes its registers.";
			this.richTextBox1.ReadOnly = true;

			this.statusBar1.ShowPanels = true;

			this.TDA_Status.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;

			this.USB_State.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;

			this.tabControl1.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.tabConfigure, this.tabRun, this.tabExplore, this.tabAbout });

			this.tabConfigure.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.label3, this.File_label, this.File_Open, this.ExecVerification, this.B_Configure });

			this.tabRun.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.Sleep_Button, this.SelfPolling_Button, this.RunSlave_Button, this.Reset_Button,
				this.Interrupt_LED, this.IS_Mask_Group, this.label13, this.label14, this.label15,
				this.label16, this.label17, this.label18, this.label19, this.label20, this.label25,
				this.ISR_Text, this.label33, this.Message_Nr, this.label35, this.Mess_Con_hex,
				this.label37, this.Mess_Con_Bin });

			this.IS_Mask_Group.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.IS_MASK_Bit7, this.IS_MASK_Bit6, this.IS_MASK_Bit5, this.IS_MASK_Bit4,
				this.IS_MASK_Bit3, this.IS_MASK_Bit2, this.IS_MASK_Bit1, this.IS_MASK_Bit0 });

			this.tabExplore.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.groupBox1, this.groupBox2, this.groupBox3, this.groupBox4, this.groupBox5 });

			this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.label1, this.label2, this.Read_Addr, this.Read_Data, this.Read_Button,
				this.Write_Addr, this.Write_Data, this.Write_Button });

			this.groupBox2.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.Read_SrNr, this.Read_SrNr_Text, this.Read_ISR, this.Read_ISR_Text,
				this.Read_RSSI1, this.Read_RSSI1_Text, this.Read_RSSI2, this.Read_RSSI2_Text });

			this.groupBox3.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.Read_FIFO, this.label40, this.FIFO_HEX_Text, this.label42, this.FIFO_BIN_Text });

			this.groupBox4.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.Read_ASK, this.Read_FSK, this.label31, this.ASK_Mes_Count, this.FSK_Mes_Count,
				this.label39, this.Read_ASK_Text, this.Read_FSK_Text, this.label11, this.ask_average,
				this.fsk_average, this.label12, this.ask_deviation, this.fsk_deviation });

			this.groupBox5.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.Log_Window, this.label36, this.Trac_Addr, this.label10, this.Trac_Data,
				this.Update_Tracer, this.Clear_Log });

			this.tabAbout.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.richTextBox1 });


			this.statusBar1.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] { this.TDA_Status, this.USB_State });

			this.ClientSize = new System.Drawing.Size(560, 390);
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.tabControl1, this.statusBar1 });
			this.Text = "TDA5230 Explorer";
			this.Load += new System.EventHandler(this.ExplorerGUI_Load);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.ExplorerGUI_Closing);
		}
	}
}
