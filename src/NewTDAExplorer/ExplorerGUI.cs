/*
 * Runs the window that configures and watches the chip over the USB adapter. ExplorerGUI_Load
 * opens the adapter, sets the SPI clock and reads the chip mode, then starts InterruptThread and
 * the LED timer on their own threads. Every register access goes through Read_TDARegister or
 * Write_TDARegister, which also add a line to Log_Text1 for Update_Tracer to show. Interrupts
 * arrive on the other thread through TDA_Interrupt, which moves to the window's thread, reads IS
 * and drains the FIFO. The mode buttons and Reset rerun the tab handler, which decides whether the
 * interrupt thread waits for events.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using DeviceCom;

namespace NewTDAExplorer
{
	public partial class ExplorerGUI : System.Windows.Forms.Form
	{
        // IsrMask Variables
        public int Interruptcount = 0;
        public static sbyte Interrupts = 0;
        /// <summary>
        /// Static copy of the IM register. IS_MASK_Click flips its bits and writes it, B_Configure
        /// reads it back from the chip and Reset sets it to 0. Update_InterruptMask mirrors it into
        /// the eight check boxes.
        /// </summary>
        public static byte InterruptMask = 0;
        /// <summary>
        /// Update_ISR ORs each IS read into this, since each read clears IS on the chip.
        /// InterruptTest sets it back to 0 once a message has been shown.
        /// </summary>
        public static sbyte InterruptRegister = 0;
        // Declaration Interrupt function 
        public event IntCount onCount;
        private System.Windows.Forms.Label label46;
        private System.Windows.Forms.Label label45;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.ComboBox FIFO_BIN_Text;
        private System.Windows.Forms.TextBox FIFO_HEX_Text;
        private System.Windows.Forms.Label label42;
        private System.Windows.Forms.TextBox ask_average;
        private System.Windows.Forms.TextBox ask_deviation;
        private System.Windows.Forms.TextBox fsk_average;
        private System.Windows.Forms.TextBox fsk_deviation;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label_ASK;
        private System.Windows.Forms.Label label_FSK;
        private System.ComponentModel.IContainer components;


        /// <summary>
        /// SPIDataRate is the SPI clock in kHz, which ExplorerGUI_Load turns into a divisor; Main
        /// passes 1000.
        /// </summary>
        public ExplorerGUI(int SPIDataRate) : base()
        {
            this.onCount = null;
            this.tempRate = SPIDataRate;
            InitializeComponent();
        }
        public ExplorerGUI()
        {
            this.onCount = null;
            InitializeComponent();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabConfigure;
        private System.Windows.Forms.Button B_Configure;
        private System.Windows.Forms.Button File_Open;
        private System.Windows.Forms.Label File_label;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox Write_Data;
        private System.Windows.Forms.TextBox Read_Data;
        private System.Windows.Forms.TextBox Write_Addr;
        private System.Windows.Forms.TextBox Read_Addr;
        private System.Windows.Forms.Button Read_Button;
        private System.Windows.Forms.Button Write_Button;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Button Read_SrNr;
        private System.Windows.Forms.Button Read_ISR;
        private System.Windows.Forms.Button Read_RSSI1;
        private System.Windows.Forms.Button Read_RSSI2;
        private System.Windows.Forms.Button Read_ASK;
        private System.Windows.Forms.Button Read_FSK;
        private System.Windows.Forms.Button Read_FIFO;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.TabPage tabRun;
        private System.Windows.Forms.Button RunSlave_Button;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TextBox Read_SrNr_Text;
        private System.Windows.Forms.TextBox Read_RSSI2_Text;
        private System.Windows.Forms.TextBox Read_RSSI1_Text;
        private System.Windows.Forms.TextBox Read_ISR_Text;
        private System.Windows.Forms.TextBox Read_ASK_Text;
        private System.Windows.Forms.TextBox Read_FSK_Text;
        private System.Windows.Forms.TabPage tabExplore;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox Trac_Data;
        private System.Windows.Forms.TextBox Trac_Addr;
        private System.Windows.Forms.Button Update_Tracer;
        private System.Windows.Forms.Button Clear_Log;
        private System.Windows.Forms.StatusBar statusBar1;
        private System.Windows.Forms.StatusBarPanel TDA_Status;
        private System.Windows.Forms.StatusBarPanel USB_State;
        private System.Windows.Forms.StatusBarPanel statusBarPanel1;
        private System.Windows.Forms.CheckBox ExecuteVerification_checkbox;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Button SelfPolling_Button;
        private System.Windows.Forms.TextBox FSK_Mes_Count;
        private System.Windows.Forms.TextBox ASK_Mes_Count;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.StatusBarPanel statusBarPanel2;
        private System.Windows.Forms.TextBox Message_Nr;
        private System.Windows.Forms.TextBox Mess_Con_hex;
        private System.Windows.Forms.TextBox Mess_Con_Bin;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.Timer ISR_Poll_Timer;
        private System.Windows.Forms.Label Interrupt_LED;
        private System.Windows.Forms.TextBox Log_Window;
        private System.Windows.Forms.Button Reset_Button;
        private System.Windows.Forms.TextBox ISR_Text;
        private System.Windows.Forms.TabPage tabAbout;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.Windows.Forms.Label label41;
        private System.Windows.Forms.Button Sleep_Button;
        private System.Windows.Forms.CheckBox IS_MASK_Bit7;
        private System.Windows.Forms.CheckBox IS_MASK_Bit6;
        private System.Windows.Forms.CheckBox IS_MASK_Bit5;
        private System.Windows.Forms.CheckBox IS_MASK_Bit4;
        private System.Windows.Forms.CheckBox IS_MASK_Bit3;
        private System.Windows.Forms.CheckBox IS_MASK_Bit2;
        private System.Windows.Forms.CheckBox IS_MASK_Bit1;
        private System.Windows.Forms.CheckBox IS_MASK_Bit0;
        private System.Windows.Forms.GroupBox IS_Mask_Group;
        private System.Windows.Forms.CheckBox ExecVerification;

        // Objects
        ArrayList DataArray;
        /// <summary>
        /// Hex strings of the FIFO bytes, filled by FIFOData_Conversion and emptied by Log_SPI_Data
        /// once they are logged.
        /// </summary>
        ArrayList SPI_Data;
        TDACom myTDA;
        // Status
        int Status;
        bool ExecuteVerification;
        /// <summary>
        /// Last CHIP_MODE value written or read. The tab handler uses it to choose the enabled
        /// buttons and whether the interrupt thread reads.
        /// </summary>
        sbyte TDAMode;
        // Threads
        Thread IRThread1;
        Thread Timer1;
        InterruptThread myThread;
        TimerThread myTimer;
        // tmp Variables
        sbyte RegisterData;
        /// <summary>
        /// RegisterAddress and RegisterData hold the last register access for Log_SPI_Data.
        /// </summary>
        sbyte RegisterAddress;
        string FifoBin;
        string FifoHex;
        private float tempRate;
        int IntWaitCount;
        int IntHlpCount;
        sbyte LastISRValue;
        sbyte ISRValue;
        sbyte tmpTDAMode;
        int Intcount;

        string[] Log_Text;
        ArrayList Log_Text1;
        byte LineCount = 0;

        DateTime Stop;
        TimeSpan[] duration;
        DateTime Start;
        int count = 0;

        enum LogType : int
        {
            Read = 0x00,
            Write = 0x01,
            FIFO = 0x02,
        }

		/// <summary>
		/// Set_TDAMode and Reset_Button_Click also call this directly to refresh the Run tab after
		/// a mode change.
		/// </summary>
		private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
        // Reading stops first, so the interrupt thread is idle while the buttons and mode are
        // worked out. It is switched back on below only in self-polling and slave mode on tab 1.
        myThread.SetRead(false);
        Sleep_Button.Enabled = true;
        SelfPolling_Button.Enabled = true;
        RunSlave_Button.Enabled = true;

        switch (this.tabControl1.SelectedIndex)
        {
            case 1:
                {
                    switch (TDAMode)
                    {
                        // The button of the active mode is disabled. In sleep mode only Sleep is
                        // disabled; in the other two modes both Self Polling and Run Slave are.
                        case (sbyte)TDAModes.RADIO_SLEEP_MODE:
                            {
                                Sleep_Button.Enabled = false;
                            }
                            break;
                        case (sbyte)TDAModes.SELF_POLLING_MODE:
                            {
                                SelfPolling_Button.Enabled = false;
                                RunSlave_Button.Enabled = false;
                                myThread.SetRead(true);
                            }
                            break;
                        case (sbyte)TDAModes.SLAVE_MODE:
                            {
                                RunSlave_Button.Enabled = false;
                                SelfPolling_Button.Enabled = false;
                                myThread.SetRead(true);
                            }
                            break;
                        default:
                            {
                            }
                            break;
                    }

                    // The check boxes are set to follow InterruptMask. IS is then read, which
                    // clears it on the chip and adds its bits to InterruptRegister.
                    this.Update_InterruptMask(this.IS_MASK_Bit0);
                    this.Update_InterruptMask(this.IS_MASK_Bit1);
                    this.Update_InterruptMask(this.IS_MASK_Bit2);
                    this.Update_InterruptMask(this.IS_MASK_Bit3);
                    this.Update_InterruptMask(this.IS_MASK_Bit4);
                    this.Update_InterruptMask(this.IS_MASK_Bit5);
                    this.Update_InterruptMask(this.IS_MASK_Bit6);
                    this.Update_InterruptMask(this.IS_MASK_Bit7);
                    this.Update_ISR();

                    break;
                }
            // Tab 2 refreshes the IS and RSSI readings; any other tab does nothing more.
            case 2:
                {
                    this.Update_ExploreRegisters();
                    break;
                }
            
        }

		return;
		}

      private void tabRun_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Variables
         uint VP;
         int y;
         System.Drawing.Pen GrauStift;
         System.Drawing.Graphics g;

			// Paint Crystal Calibration Measurement indicator
			GrauStift = new System.Drawing.Pen(System.Drawing.Color.Black, 1);
			g = System.Drawing.Graphics.FromHwnd(this.tabRun.Handle);

			// Draws a staircase of eight steps. VP runs 373, 357, ... 261 and y runs 72, 85, ...
			// 163. Each step is a vertical line from y 65 down to y and a horizontal line from VP
			// to x 383. VP reaching 245 ends the loop.
			y = 72;
			VP = 373;
         while (VP > 245)
         {
            g.DrawLine(GrauStift, VP, 65, VP, y);
            g.DrawLine(GrauStift, VP, y, 383, y);
            y = y + 13;
            VP = VP - 16;
         }
         g.Dispose();
         GrauStift.Dispose();
		return;
		}

        /// <summary>
        /// Clears both the window and the stored list, so a later Update_Tracer shows no earlier
        /// lines.
        /// </summary>
        private void Clear_Log_Click(object sender, System.EventArgs e)
     {
        this.Log_Window.Clear();
        Log_Text1.Clear();
     }

	  /// <summary>
	  /// Drains the FIFO, which also logs it, then shows the bytes in the hex box and the binary
	  /// list.
	  /// </summary>
	  private void ReadFIFO_Click(object sender, System.EventArgs e)
		{
        // Read FIFO Content
			ComputeFIFO_Content();
			Update_FifoContent();
		}
			
		private void Timer_Tick(object sender, System.EventArgs e)
		{
			
		}

		private void Update_ExploreRegisters()
		{
            // PerformClick runs the three click handlers, so the values go through Show_Register
            // and the log like a manual read.
            this.Read_ISR.PerformClick();
            this.Read_RSSI1.PerformClick();
            this.Read_RSSI2.PerformClick();
		}

		unsafe private void Update_FifoContent()
		{
			FIFO_HEX_Text.Text = FifoHex;
			FIFO_BIN_Text.Items.Clear();

			  // Each byte takes nine characters of FifoBin, a space and eight bits, so the length
			  // divided by 9 is the byte count. For example, " 10100101 00001111" is 18 characters
			  // long and gives 2 entries. Once the spaces are removed, those entries are
			  // characters 0-7 and 8-15.
			  byte NrEntries = (byte)(FifoBin.Length / 9);
			  string tmpBin = FifoBin.Replace(" ", string.Empty);


			  if (NrEntries > 0)
			  {
				  int tmpPos = 0;
				  uint i = NrEntries;
				  do
				  {
					  this.FIFO_BIN_Text.Items.Add(tmpBin.Substring(tmpPos, 8));
					  tmpPos = tmpPos + 8;
					  i--;
				  } while (i > 0);

			  }
			  // The first byte is shown in the box; with no FIFO data the text is cleared.
			  if (this.FIFO_BIN_Text.Items.Count != 0)
			  {
				  FIFO_BIN_Text.Text = FIFO_BIN_Text.Items[0].ToString();
			  }
			  else
			  {
				  FIFO_BIN_Text.Text = string.Empty;
			  }


		return;
		}

		unsafe private void Update_InterruptMask(object sender)
		{
			// Variables
			System.Windows.Forms.CheckBox tmpObj = ((System.Windows.Forms.CheckBox)(sender));
			 byte tmpValue;
			 // The box's Tag holds its bit number in decimal, so Tag "3" tests 0x08.
			 tmpValue = (byte)(1 << Convert.ToByte(tmpObj.Tag.ToString(), 10));
			 Intcount = 0;
			 if ((ExplorerGUI.InterruptMask & tmpValue) == tmpValue)
			{
				tmpObj.Checked = true;
				Intcount = Intcount + 1;
			}
			else
			{
				tmpObj.Checked = false;
			}
			return;
			}

      private void ExplorerGUI_Closing(object sender, System.ComponentModel.CancelEventArgs e)
      {
        // A Run that is waiting for an event does not see Kill until the wait returns, so the
        // thread is also aborted before the chip is reset.
        this.myThread.SetKill();
        this.IRThread1.Abort();
        myTDA.ResetTDA();
      }

      private void ExecuteVerification_CheckedChanged(object sender, System.EventArgs e)
      {
          this.ExecuteVerification = this.ExecVerification.Checked;
      }

      unsafe private void InterruptTest()
      {
       // The FIFO is drained before Message_Nr goes up, so the shown message and its number belong
       // to this interrupt.
       ComputeFIFO_Content();
      Update_messageContent();
      // Message_Nr counts received messages from 0 to 999 and then starts again at 0.
      if (Convert.ToInt16(this.Message_Nr.Text, 10) == 999)
      {
          this.Message_Nr.Text = "0";
      }
      else
      {
         this.Message_Nr.Text = (Convert.ToInt16(this.Message_Nr.Text, 10) + 1).ToString();
      }

      // Clearing InterruptRegister here lets the IS bits of the next interrupt start fresh.
      InterruptRegister = 0;
      }

      private void CountOnes()
      {
         // Counts the set bits of InterruptMask into IntWaitCount; a mask of 0x05 gives 2.
         this.IntWaitCount = 0;
         int _i = 0;
         do
         {
            if (((InterruptMask >> _i) & 0x01) == 0x01)
            {
               this.IntWaitCount++;
            }
            _i++;
         } while (_i < 8);
         return;
      }

		private void FIFOData_Conversion(byte[] FifoData, byte NrBytes)
		{
  			// Variables
			string FifoAnteil;
			string tmpStr;

			FifoBin = string.Empty;
			FifoHex = string.Empty;
         if (NrBytes > 0)
         {
            byte i = 0;
            uint _NrBytes = NrBytes;
            do
            {
               // Each byte adds " XX" to FifoHex and " bbbbbbbb" to FifoBin, so both start with a
               // space. For example, bytes 0xA5 and 0x0F give " A5 0F" and " 10100101 00001111".
               FifoAnteil = Convert.ToString(FifoData[i], 16);
               FifoAnteil = FifoAnteil.PadLeft(2, '0');
               FifoAnteil = FifoAnteil.ToUpper();
               FifoHex = string.Format("{0} {1}", FifoHex, FifoAnteil);

               tmpStr = Convert.ToString(FifoData[i], 2);
               tmpStr = tmpStr.PadLeft(8, '0');
               FifoBin = string.Concat(FifoBin, " ", tmpStr);
               // Write Message Content to SPI_Data Array
               SPI_Data.Add(FifoAnteil);

               i++;
               _NrBytes--;
            } while (_NrBytes > 0);
         }

      // Only a non-empty read is logged, as one FIFO line built from SPI_Data.
      if (NrBytes > 0)
      {
         // Log Message
         Log_SPI_Data(ExplorerGUI.LogType.FIFO);
      }

		return;
		}
      private double StandardAbweichung(byte actualvalue)
      {
         // Computes the sample standard deviation from running sums: sqrt((n*Σx² − (Σx)²) /
         // ((n−1)*n)). For readings 2 and 4, Σx² is 20, Σx is 6 and n is 2, giving sqrt((40 − 36)
         // / 2) = 1.41. With one reading the numerator and denominator are both 0, so the result
         // is NaN until a second reading arrives.
         Module.sumquatval = (int)(Math.Pow(actualvalue, 2) + Module.sumquatval);
         Module.sumval = (actualvalue + Module.sumval);
         Module.nummeas = Module.nummeas + 1;

         return Math.Sqrt((Module.nummeas * Module.sumquatval - (Math.Pow(Module.sumval, 2))) / ((Module.nummeas - 1) * Module.nummeas));
      }

      private void groupBox4_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
      {
         System.Drawing.Pen GrauStift = new System.Drawing.Pen(System.Drawing.Color.Gray);
         // Draws a vertical separator at x 104 inside the group box.
         e.Graphics.DrawLine(GrauStift, 104, 55, 104, 190);
         GrauStift.Dispose();
      }

      private void tabExplore_Click(object sender, System.EventArgs e)
      {
      }

      /// <summary>
      /// Opens the adapter, switches channel A to MPSSE with the SPI clock of the constructor,
      /// reads the chip mode and starts the interrupt thread and the LED timer.
      /// </summary>
      unsafe private void ExplorerGUI_Load(object sender, System.EventArgs e)
      {
         // The lists are created here, so logging and configuration work only after the form has
         // loaded.
         this.DataArray = new ArrayList();
         this.SPI_Data = new ArrayList();
         this.Log_Text1 = new ArrayList();

         this.myTDA = new TDACom();
         this.myTDA.OpenUSBConnection();
         // Clock divisor for tempRate kHz, low byte first
         int Divisor = (int)(6000 / this.tempRate) - 1;
         sbyte* DataRate = stackalloc sbyte[2];
         *DataRate = unchecked((sbyte)Divisor);
         *(DataRate+1) = unchecked((sbyte)(Divisor >> 8));
         // SetDataRate runs only when the switch to MPSSE succeeded, because && stops at the first
         // false.
         if (this.myTDA.ActivateMPSSE() && (this.myTDA.SetDataRate(DataRate) == (int)Programmer_Status.OPERATION_PASSED))
         {
            this.USB_State.Text = "USB adapter open";
         }
         else
         {
            this.USB_State.Text = "USB adapter not found";
         }
         // The mode comes from the chip, so the buttons match whatever mode the chip is already
         // in.
         this.TDAMode = this.Read_TDARegister((sbyte)TDARegisters.CHIP_MODE);
         this.TDA_Status.Text = ((TDAModes)this.TDAMode).ToString();

         this.myThread = new InterruptThread();
         // SetTDA must come before Start, so that Run has the channel B handle before its first
         // wait.
         this.myThread.SetTDA(this.myTDA);
         this.myThread.OnInterrupt += new InterruptEventHandler(this.TDA_Interrupt);
         this.IRThread1 = new Thread(new ThreadStart(this.myThread.Run));
         this.IRThread1.Start();
         // The timer's Count is hooked to onCount, so each interrupt that TDA_Interrupt handles
         // adds one red tick to the LED.
         this.myTimer = new TimerThread(this.Interrupt_LED);
         this.onCount += new IntCount(this.myTimer.Count);
         // This thread only sets the interval and starts the timer, then ends; the ticks run on
         // the label's thread.
         this.Timer1 = new Thread(new ThreadStart(TimerThread.Timer_Tick));
         this.Timer1.Start();
      }

      /// <summary>
      /// OnInterrupt of myThread: on the window's thread, shows the status register and the
      /// message, then lights the LED.
      /// </summary>
      private void TDA_Interrupt()
      {
         // When called from the interrupt thread, it reposts itself with Invoke, which waits until
         // the window's thread has run it. The interrupt thread therefore starts its next wait
         // only after the FIFO has been read.
         if (this.InvokeRequired)
         {
            this.Invoke(new InterruptEventHandler(this.TDA_Interrupt));
            return;
         }
         this.Update_ISR();
         this.InterruptTest();
         if (this.onCount != null)
         {
            this.onCount();
         }
      }

      /// <summary>
      /// Data lives on the stack and its address goes to ReadRegister. Every read is logged,
      /// including those of the interrupt handler and the measurement loops.
      /// </summary>
      unsafe private sbyte Read_TDARegister(sbyte Address)
      {
         sbyte Data = 0;
         this.Status = this.myTDA.ReadRegister(Address, &Data);
         this.RegisterAddress = Address;
         this.RegisterData = Data;
         Log_SPI_Data(ExplorerGUI.LogType.Read);
         return Data;
      }

      private void Write_TDARegister(sbyte Address, sbyte Data)
      {
         this.Status = this.myTDA.WriteRegister(Address, Data);
         this.RegisterAddress = Address;
         this.RegisterData = Data;
         Log_SPI_Data(ExplorerGUI.LogType.Write);
      }

      /// <summary>
      /// Adds a line to the log: the register access in RegisterAddress and RegisterData, which
      /// Trac_Addr and Trac_Data show, or the FIFO bytes in SPI_Data, which it then clears.
      /// </summary>
      private void Log_SPI_Data(LogType Type)
      {
         string Line;
         // Register lines look like "Read  03 05" or "Write 02 1F": the type padded to five
         // characters, then the address and data as two hex digits each. FIFO lines look like
         // "FIFO  A5 0F".
         if (Type == ExplorerGUI.LogType.FIFO)
         {
            Line = "FIFO  " + string.Join(" ", (string[])SPI_Data.ToArray(typeof(string)));
            SPI_Data.Clear();
         }
         else
         {
            this.Trac_Addr.Text = ((byte)this.RegisterAddress).ToString("X2");
            this.Trac_Data.Text = ((byte)this.RegisterData).ToString("X2");
            Line = string.Format("{0,-5} {1} {2}", Type, this.Trac_Addr.Text, this.Trac_Data.Text);
         }
         Log_Text1.Add(Line);
      }

      /// <summary>
      /// Reads IS, which clears it on the chip; InterruptRegister collects its bits until
      /// InterruptTest has shown the message.
      /// </summary>
      private void Update_ISR()
      {
         // For example, with InterruptRegister at 0x01 and a read of 0x04, the box shows 00000101.
         this.LastISRValue = this.ISRValue;
         this.ISRValue = this.Read_TDARegister((sbyte)TDARegisters.IS);
         InterruptRegister = (sbyte)(InterruptRegister | this.ISRValue);
         this.ISR_Text.Text = Convert.ToString((byte)InterruptRegister, 2).PadLeft(8, '0');
      }

      /// <summary>
      /// Reads the FIFO four bytes at a time until it is empty, at most 32 bytes.
      /// </summary>
      unsafe private void ComputeFIFO_Content()
      {
         byte[] FifoData = new byte[32];
         byte NrBytes = 0;
         byte NrBits;
         byte* RxData = stackalloc byte[4];
         do
         {
            // Each pass copies only the bytes that hold the NrBits valid bits, rounded up, so 12
            // bits copy 2 bytes. A failed read sets NrBits to 0 and ends the loop, as does a full
            // 32-byte buffer.
            this.Status = this.myTDA.ReadFIFO(RxData, &NrBits);
            for (int i = 0; (i < (NrBits + 7) / 8) && (NrBytes < FifoData.Length); i++)
            {
               FifoData[NrBytes] = *(RxData+i);
               NrBytes++;
            }
         } while ((NrBits > 0) && (NrBytes < FifoData.Length));
         FIFOData_Conversion(FifoData, NrBytes);
      }

      private void Update_messageContent()
      {
         this.Mess_Con_hex.Text = FifoHex;
         this.Mess_Con_Bin.Text = FifoBin;
      }

      private void File_Open_Click(object sender, System.EventArgs e)
      {
         if (this.openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
         {
            this.File_label.Text = this.openFileDialog1.FileName;
         }
      }

      /// <summary>
      /// Writes each register of the file in File_label, a line "address value" in hex, reads it
      /// back when ExecuteVerification is set, then takes the mask and the mode from the chip.
      /// </summary>
      private void B_Configure_Click(object sender, System.EventArgs e)
      {
         int VerifyErrors = 0;
         this.DataArray.Clear();
         // Each non-empty line needs two hex fields, address then value. Convert.ToSByte with base
         // 16 reads "FF" as -1, so the full byte range fits in an sbyte. A line with only one
         // field throws.
         foreach (string Line in System.IO.File.ReadAllLines(this.File_label.Text))
         {
            string[] Fields = Line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (Fields.Length > 0)
            {
               this.DataArray.Add(new sbyte[] { Convert.ToSByte(Fields[0], 16), Convert.ToSByte(Fields[1], 16) });
            }
         }
         foreach (sbyte[] Register in this.DataArray)
         {
            this.Write_TDARegister(Register[0], Register[1]);
            // When ExecVerification is checked, each register is read back right after its write.
            // A mismatch is only counted, and writing goes on.
            if (this.ExecuteVerification && (this.Read_TDARegister(Register[0]) != Register[1]))
            {
               VerifyErrors++;
            }
         }
         // IM and CHIP_MODE are read back because the file may have written them.
         InterruptMask = (byte)this.Read_TDARegister((sbyte)TDARegisters.IM);
         this.TDAMode = this.Read_TDARegister((sbyte)TDARegisters.CHIP_MODE);
         this.TDA_Status.Text = string.Format("{0} registers written, {1} verify errors", this.DataArray.Count, VerifyErrors);
      }

      /// <summary>
      /// Reads the register at Address and shows it in Box as two hex digits.
      /// </summary>
      private void Show_Register(System.Windows.Forms.TextBox Box, sbyte Address)
      {
         // The (byte) cast turns -1 into 255, which is shown as FF.
         Box.Text = ((byte)this.Read_TDARegister(Address)).ToString("X2");
      }

      private void Read_Button_Click(object sender, System.EventArgs e)
      {
         // The address and data boxes are parsed as hex; text that is not hex throws from Convert.
         this.Show_Register(this.Read_Data, Convert.ToSByte(this.Read_Addr.Text, 16));
      }

      private void Write_Button_Click(object sender, System.EventArgs e)
      {
         this.Write_TDARegister(Convert.ToSByte(this.Write_Addr.Text, 16), Convert.ToSByte(this.Write_Data.Text, 16));
      }

      private void Read_SrNr_Click(object sender, System.EventArgs e)
      {
         this.Read_SrNr_Text.Text = this.myTDA.GetUSBSerial();
      }

      private void Read_ISR_Click(object sender, System.EventArgs e)
      {
         this.Show_Register(this.Read_ISR_Text, (sbyte)TDARegisters.IS);
      }

      private void Read_RSSI1_Click(object sender, System.EventArgs e)
      {
         this.Show_Register(this.Read_RSSI1_Text, (sbyte)TDARegisters.RSSI1);
      }

      private void Read_RSSI2_Click(object sender, System.EventArgs e)
      {
         this.Show_Register(this.Read_RSSI2_Text, (sbyte)TDARegisters.RSSI2);
      }

      private void Read_ASK_Click(object sender, System.EventArgs e)
      {
         this.Measure((sbyte)TDARegisters.ASK, this.ASK_Mes_Count, this.Read_ASK_Text, this.ask_average, this.ask_deviation);
      }

      private void Read_FSK_Click(object sender, System.EventArgs e)
      {
         this.Measure((sbyte)TDARegisters.FSK, this.FSK_Mes_Count, this.Read_FSK_Text, this.fsk_average, this.fsk_deviation);
      }

      /// <summary>
      /// Reads the register at Address as many times as Count says; shows the last value, the mean
      /// and the deviation of StandardAbweichung.
      /// </summary>
      private void Measure(sbyte Address, System.Windows.Forms.TextBox Count, System.Windows.Forms.TextBox Value,
         System.Windows.Forms.TextBox Average, System.Windows.Forms.TextBox Deviation)
      {
         byte Data = 0;
         double Sigma = 0;
         // The shared sums are cleared so each measurement starts from zero readings.
         Module.sumquatval = 0;
         Module.sumval = 0;
         Module.nummeas = 0;
         // For a count of 2 with readings 2 and 4, Value shows 04, Average 3.00 and Deviation
         // 1.41. A count of 0 skips the loop and divides 0 by 0, so Average shows NaN.
         for (int i = Convert.ToInt32(Count.Text, 10); i > 0; i--)
         {
            Data = (byte)this.Read_TDARegister(Address);
            Sigma = this.StandardAbweichung(Data);
         }
         Value.Text = Data.ToString("X2");
         Average.Text = ((double)Module.sumval / Module.nummeas).ToString("F2");
         Deviation.Text = Sigma.ToString("F2");
      }

      private void Update_Tracer_Click(object sender, System.EventArgs e)
      {
         // The log window shows the list as it stands when the button is pressed; new accesses
         // appear only on the next press.
         this.Log_Window.Lines = (string[])this.Log_Text1.ToArray(typeof(string));
      }

      private void Sleep_Button_Click(object sender, System.EventArgs e)
      {
         this.Set_TDAMode(TDAModes.RADIO_SLEEP_MODE);
      }

      private void SelfPolling_Button_Click(object sender, System.EventArgs e)
      {
         this.Set_TDAMode(TDAModes.SELF_POLLING_MODE);
      }

      private void RunSlave_Button_Click(object sender, System.EventArgs e)
      {
         this.Set_TDAMode(TDAModes.SLAVE_MODE);
      }

      /// <summary>
      /// Writes Mode to CHIP_MODE, arms the interrupt thread and refreshes the buttons and reading.
      /// </summary>
      private void Set_TDAMode(TDAModes Mode)
      {
         // ResetFirst makes Run set the event mask again before its next wait. Calling the tab
         // handler then reapplies the buttons and the read flag for the new mode.
         this.Write_TDARegister((sbyte)TDARegisters.CHIP_MODE, (sbyte)Mode);
         this.TDAMode = (sbyte)Mode;
         this.myThread.ResetFirst();
         this.TDA_Status.Text = Mode.ToString();
         this.tabControl1_SelectedIndexChanged(this, System.EventArgs.Empty);
      }

      /// <summary>
      /// Resets the chip; mode and mask are 0 after reset.
      /// </summary>
      private void Reset_Button_Click(object sender, System.EventArgs e)
      {
         // Only the reset pulse goes to the chip; TDAMode and InterruptMask are set to the values
         // the chip has after reset.
         this.myTDA.ResetTDA();
         this.TDAMode = (sbyte)TDAModes.RADIO_SLEEP_MODE;
         InterruptMask = 0;
         this.Message_Nr.Text = "0";
         this.TDA_Status.Text = TDAModes.RADIO_SLEEP_MODE.ToString();
         this.tabControl1_SelectedIndexChanged(this, System.EventArgs.Empty);
      }

      /// <summary>
      /// Flips the bit of the box's Tag in InterruptMask and writes the mask to IM.
      /// </summary>
      private void IS_MASK_Click(object sender, System.EventArgs e)
      {
         // Tag "3" gives 0x08, and XOR toggles that bit, so a mask of 0x05 becomes 0x0D. The
         // unchecked cast keeps masks of 0x80 and above as negative sbyte values; 0x80 becomes
         // -128.
         byte tmpValue = (byte)(1 << Convert.ToByte(((System.Windows.Forms.CheckBox)sender).Tag.ToString(), 10));
         InterruptMask = (byte)(InterruptMask ^ tmpValue);
         this.Write_TDARegister((sbyte)TDARegisters.IM, unchecked((sbyte)InterruptMask));
         this.CountOnes();
      }

  }
}
