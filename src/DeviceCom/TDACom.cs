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
            uint* tmpptr = (uint*)Module.@new(sizeof(uint));
            this.BytesRead = tmpptr;
            tmpptr = (uint*)Module.@new(sizeof(uint));
            this.BytesWritten = tmpptr;
            tmpptr = (uint*)Module.@new(sizeof(uint));
            this.RxStatus = tmpptr;
            sbyte* _TxBytes = (sbyte*)Module.@new(26 * sizeof(sbyte));
            this.TxBytes = _TxBytes;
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

      public string GetUSBSerial()
      {
         USBChannel tmpCh = Get_USBChannel(1);

         // Drops the last character, the same way SelectDevice compares serials.
         return tmpCh.SerialNr.Remove(tmpCh.SerialNr.Length - 1, 1);
      }


   }
}
