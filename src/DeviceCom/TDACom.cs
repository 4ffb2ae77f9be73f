using USB;


namespace DeviceCom
{
   public class TDACom: USBClass
	{
      // USB status variable
      uint ftStatus;
      // Pointer variables to Module functions
      unsafe private uint* BytesRead;
      unsafe private uint* BytesWritten;
      unsafe private uint* RxStatus;
      private uint BytesToWrite;
      private uint RxBytes;
      unsafe private sbyte* TxBytes;
      unsafe private void* USBHandle;
      // Low pins: ADBUS0 SCK, ADBUS1 MOSI, ADBUS3 NCS and ADBUS4 chip reset are outputs
      private const sbyte PINS_OUT = 0x1B;
      private const sbyte PINS_IDLE = 0x18;
      private const sbyte PINS_SELECT = 0x10;
      private const sbyte PINS_RESET = 0x08;

	  /// <summary>
	  /// The counters and the 26-byte transmit buffer come from Module.@new. Their pointers can
	  /// therefore go straight to FT_Write without pinning.
	  /// </summary>
	  public unsafe TDACom()
	  {
         // Initialize Status-Variable
         this.ftStatus = (uint)FT_STATUS.FT_OTHER_ERROR;
         this.BytesToWrite = 0;
         unsafe
         {
            this.BytesRead = (uint*)Module.@new(sizeof(uint));
            this.BytesWritten = (uint*)Module.@new(sizeof(uint));
            this.RxStatus = (uint*)Module.@new(sizeof(uint));
            this.TxBytes = (sbyte*)Module.@new(26 * sizeof(sbyte));
         }
      }

      /// <summary>
      /// DataRate must point to two bytes. They follow MPSSE opcode 0x86 (set clock divisor) in the
      /// order given, low byte first.
      /// </summary>
      unsafe public int SetDataRate(sbyte* DataRate)
		{
			// Write MPSSE command with the data rate
			*this.BytesWritten = 0;
			this.BytesToWrite = 3;
         *this.TxBytes = unchecked((sbyte)0x86);
         *(this.TxBytes+1) = *DataRate;
         *(this.TxBytes+2) = *(DataRate+1);
         // USBHandle is assigned only in OpenUSBConnection, so that must run before this.
         this.ftStatus = Module.FT_Write(this.USBHandle, this.TxBytes, this.BytesToWrite, this.BytesWritten);

			int Status;
         if (this.ftStatus == (uint)FT_STATUS.FT_OK)
         {
            Status = (int)Programmer_Status.OPERATION_PASSED;
         }
         else
         {
            Status = (int)Programmer_Status.ERR_USB_WRITE_FAILED;
         }
    	   return Status;
		}

      unsafe public void OpenUSBConnection()
      {

         ReConnectUSB();
         // Channel 1 is A, the only channel switched to MPSSE.
         USBHandle = Get_USBHandle(1);
      }

      /// <summary>
      /// SPI instruction WR: Address, then Data.
      /// </summary>
      unsafe public int WriteRegister(sbyte Address, sbyte Data)
      {
         *(this.TxBytes+6) = 0x02;
         *(this.TxBytes+7) = Address;
         *(this.TxBytes+8) = Data;
         return this.TransferSPI(3, 0, null);
      }

      /// <summary>
      /// SPI instruction RD: Address, then one byte clocked in into Data.
      /// </summary>
      unsafe public int ReadRegister(sbyte Address, sbyte* Data)
      {
         *(this.TxBytes+6) = 0x03;
         *(this.TxBytes+7) = Address;
         return this.TransferSPI(2, 1, (byte*)Data);
      }

      /// <summary>
      /// SPI instruction RDF: four FIFO bytes into FifoData, then the number of their valid bits
      /// into NrBits, which is 0 once the FIFO is empty or the transfer failed.
      /// </summary>
      unsafe public int ReadFIFO(byte* FifoData, byte* NrBits)
      {
         byte* RxData = stackalloc byte[5];
         *(this.TxBytes+6) = 0x04;
         int Status = this.TransferSPI(1, 5, RxData);
         *NrBits = 0;
         if (Status == (int)Programmer_Status.OPERATION_PASSED)
         {
            for (int i = 0; i < 4; i++)
            {
               *(FifoData+i) = *(RxData+i);
            }
            *NrBits = *(RxData+4);
         }
         return Status;
      }

      /// <summary>
      /// Pulses the chip reset (ADBUS4) low, with NCS (ADBUS3) high.
      /// </summary>
      unsafe public int ResetTDA()
      {
         *this.BytesWritten = 0;
         this.BytesToWrite = 6;
         *this.TxBytes = unchecked((sbyte)0x80);
         *(this.TxBytes+1) = PINS_RESET;
         *(this.TxBytes+2) = PINS_OUT;
         *(this.TxBytes+3) = unchecked((sbyte)0x80);
         *(this.TxBytes+4) = PINS_IDLE;
         *(this.TxBytes+5) = PINS_OUT;
         this.ftStatus = Module.FT_Write(this.USBHandle, this.TxBytes, this.BytesToWrite, this.BytesWritten);
         if (this.ftStatus == (uint)FT_STATUS.FT_OK)
         {
            return (int)Programmer_Status.OPERATION_PASSED;
         }
         return (int)Programmer_Status.ERR_USB_WRITE_FAILED;
      }

      /// <summary>
      /// Sends the NrOut instruction bytes that the caller put at TxBytes+6 with NCS low, clocks
      /// NrIn bytes in and reads them into RxData.
      /// </summary>
      unsafe private int TransferSPI(uint NrOut, uint NrIn, byte* RxData)
      {
         // NCS low, then bytes out on the -ve edge, MSB first
         *this.TxBytes = unchecked((sbyte)0x80);
         *(this.TxBytes+1) = PINS_SELECT;
         *(this.TxBytes+2) = PINS_OUT;
         *(this.TxBytes+3) = 0x11;
         *(this.TxBytes+4) = (sbyte)(NrOut - 1);
         *(this.TxBytes+5) = 0x00;
         this.BytesToWrite = 6 + NrOut;
         if (NrIn > 0)
         {
            // Bytes in on the +ve edge, MSB first
            *(this.TxBytes+this.BytesToWrite) = 0x20;
            *(this.TxBytes+this.BytesToWrite+1) = (sbyte)(NrIn - 1);
            *(this.TxBytes+this.BytesToWrite+2) = 0x00;
            this.BytesToWrite = this.BytesToWrite + 3;
         }
         // NCS high, send immediate
         *(this.TxBytes+this.BytesToWrite) = unchecked((sbyte)0x80);
         *(this.TxBytes+this.BytesToWrite+1) = PINS_IDLE;
         *(this.TxBytes+this.BytesToWrite+2) = PINS_OUT;
         *(this.TxBytes+this.BytesToWrite+3) = unchecked((sbyte)0x87);
         this.BytesToWrite = this.BytesToWrite + 4;
         *this.BytesWritten = 0;
         this.ftStatus = Module.FT_Write(this.USBHandle, this.TxBytes, this.BytesToWrite, this.BytesWritten);
         if (this.ftStatus != (uint)FT_STATUS.FT_OK)
         {
            return (int)Programmer_Status.ERR_USB_WRITE_FAILED;
         }
         if (NrIn == 0)
         {
            return (int)Programmer_Status.OPERATION_PASSED;
         }

         // Wait until the bytes clocked in are in the receive queue
         int Tries = 0;
         do
         {
            this.ftStatus = Module.FT_GetQueueStatus(this.USBHandle, this.RxStatus);
            this.RxBytes = *this.RxStatus;
            Tries++;
            if (this.RxBytes < NrIn)
            {
               System.Threading.Thread.Sleep(1);
            }
         } while ((this.ftStatus == (uint)FT_STATUS.FT_OK) && (this.RxBytes < NrIn) && (Tries < 100));
         *this.BytesRead = 0;
         this.ftStatus = Module.FT_Read(this.USBHandle, RxData, NrIn, this.BytesRead);
         if ((this.ftStatus == (uint)FT_STATUS.FT_OK) && (*this.BytesRead == NrIn))
         {
            return (int)Programmer_Status.OPERATION_PASSED;
         }
         return (int)Programmer_Status.ERR_USB_READ_FAILED;
      }

      public string GetUSBSerial()
      {
         USBChannel tmpCh = Get_USBChannel(1);

         // Drops the last character, the same way SelectDevice compares serials.
         return tmpCh.SerialNr.Remove(tmpCh.SerialNr.Length - 1, 1);
      }


   }
}
