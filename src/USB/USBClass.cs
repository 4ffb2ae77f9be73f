using System;
using System.Windows.Forms;

namespace USB
{
    /// <summary>
    /// One adapter channel: the native driver handle plus its identification strings. Handle is
    /// null until something assigns it.
    /// </summary>
    [Microsoft.VisualC.MiscellaneousBits(1)]
    public class USBChannel
    {
        unsafe public void* Handle;
        unsafe public uint* ID;
        public uint Device;
        public string Descriptor;
        public string SerialNr;
    };

    public partial class USBClass
    {
        private USBChannel USBChA;
        private USBChannel USBChB;
        private uint ftStatus;
        private uint NrDevices;

        public USBClass()
            : base()
        {
            this.IntializeMembers();
        }

        public void Dispose()
        {
            this.CloseDevices();
        }

        public void ReConnectUSB()
        {
            this.ListAllDevices();
        }

        public void Get_USBDevice(USBChannel SelectedCh)
        {
            return;
        }


        /// <summary>
        /// Channel 1 is A and 2 is B. Any other ID returns null, so callers must check before use.
        /// </summary>
        public USBChannel Get_USBChannel(byte ChannelID)
        {
            unsafe
            {
                switch (ChannelID)
                {
                    case 1:
                        return this.USBChA;
                    case 2:
                        return this.USBChB;
                    default:
                        return null;
                }
            }
        }


        /// <remarks>ChannelID ... for MPSSE capability is only Channel A</remarks>
        public unsafe void* Get_USBHandle(byte ChannelID)
        {
            unsafe
            {
                // Uses the same mapping as Get_USBChannel. An unknown ID gives a null handle,
                // which the driver calls would receive as is.
                switch (ChannelID)
                {
                    case 1:
                        return this.USBChA.Handle;
                    case 2:
                        return this.USBChB.Handle;
                    default:
                        return null;
                }
            }
        }

        public unsafe bool ActivateMPSSE()
        {
            // Only channel A is switched. Mode 0x02 selects MPSSE in FT_SetBitMode, and the result
            // is true only for FT_OK.
            this.ftStatus = Module.FT_SetBitMode(this.USBChA.Handle, 0xFF, 0x02);
            return (this.ftStatus == (uint)FT_STATUS.FT_OK);

        }


        /// <summary>
        /// Returns two indexes. ID[0] is the first entry whose description starts with "TDA5230",
        /// or -1 if there is none. ID[1] is the first later entry whose serial matches once its
        /// last character is dropped, or 0 if there is none. For example, "FT12A" and "FT12B" both
        /// reduce to "FT12", so they pair.
        /// </summary>
        private int[] SelectDevice(string[] Descriptions, string[] Serial)
        {

            int NrDevices;
            int[] ID = new int[2];
            ID.Initialize();
            ID[0] = -1;
            string SelectTDA = string.Empty;

            NrDevices = 0;


            // GetUpperBound is -1 for an empty array, so the loop is skipped and {-1, 0} is
            // returned.
            if (Descriptions.GetUpperBound(0) >= 0)
            {
                do
                {
                    if (SelectTDA == string.Empty)
                    {
                        if (Descriptions[NrDevices].StartsWith("TDA5230"))
                        {
                            ID[0] = NrDevices;
                            SelectTDA = Serial[NrDevices].Remove(Serial[NrDevices].Length - 1, 1); // Ignore the last character
                        }
                    }
                    else
                    {
                        // Empty serials are skipped so Remove never gets a start index of -1.
                        if (Serial[NrDevices] != string.Empty)
                        {
                            if (string.Equals(Serial[NrDevices].Remove(Serial[NrDevices].Length - 1, 1), SelectTDA))
                            {
                                ID[1] = NrDevices;
                                break;
                            }
                        }
                    }
                    NrDevices = NrDevices + 1;
                } while (NrDevices <= Descriptions.GetUpperBound(0));
            }
            return ID;
        }

        private void IntializeMembers()
        {
            this.USBChA = new USBChannel();
            this.USBChB = new USBChannel();
        }

        /// <summary>
        /// FT_W32_CloseHandle returns nonzero on success, so channel B is closed only after channel
        /// A has closed.
        /// </summary>
        private unsafe void CloseDevices()
        {
            void* tmpptr;
            tmpptr = this.USBChA.Handle;
            this.ftStatus = (uint)Module.FT_W32_CloseHandle(tmpptr);
            if (this.ftStatus != 0)
            {
                tmpptr = this.USBChB.Handle;
                this.ftStatus = (uint)Module.FT_W32_CloseHandle(tmpptr);
            }
        }

    }
}
