/*
 * Finds the chip's adapter in the FTD2XX device list and opens two of its channels by serial
 * number: channel A for TDACom's MPSSE commands and channel B for InterruptThread's interrupt
 * wait. ListAllDevices reads the descriptions and serials, SelectDevice picks the two entries and
 * OpenChannel stores a handle in each USBChannel. Get_USBHandle and Get_USBChannel return them for
 * ID 1 or 2. Both channels exist from construction with null handles, so ReConnectUSB has to run
 * before any handle is used.
 */
using System;
using System.Windows.Forms;

namespace USB
{
    [Microsoft.VisualC.MiscellaneousBits(1)]
    public class USBChannel
    {
        /// <summary>
        /// Null until OpenChannel sets it, and it stays null for a channel that was not found.
        /// </summary>
        unsafe public void* Handle;
        unsafe public uint* ID;
        /// <summary>
        /// Index of the channel's entry in the device list.
        /// </summary>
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
            // Only channel A is switched, with mode value 0x02; TDACom then sets the pin levels
            // and directions with its own commands.
            this.ftStatus = Module.FT_SetBitMode(this.USBChA.Handle, 0xFF, 0x02);
            return (this.ftStatus == (uint)FT_STATUS.FT_OK);

        }


        /// <summary>
        /// Returns two indexes. ID[0] is the first entry whose description starts with "TDA5230"
        /// and whose serial is not empty, or -1 if there is none. ID[1] is the first later entry
        /// whose serial matches once its last character is dropped, or 0 if there is none. For
        /// example, "FT12A" and "FT12B" both reduce to "FT12", so they pair.
        /// </summary>
        private int[] SelectDevice(string[] Descriptions, string[] Serial)
        {

            int NrDevices;
            int[] ID = new int[2];
            ID.Initialize();
            // ID[0] starts at -1, meaning not found, and ID[1] keeps the array's default 0. That 0
            // can mean none, because entry 0 can never come after channel A.
            ID[0] = -1;
            string SelectTDA = string.Empty;

            NrDevices = 0;


            // GetUpperBound is -1 for an empty list, so the loop is skipped and {-1, 0} is
            // returned.
            if (Descriptions.GetUpperBound(0) >= 0)
            {
                do
                {
                    // Until channel A is found, entries are tested for the description. After that
                    // only serials are compared, and the first match ends the loop.
                    if (SelectTDA == string.Empty)
                    {
                        if (Descriptions[NrDevices].StartsWith("TDA5230") && (Serial[NrDevices] != string.Empty))
                        {
                            ID[0] = NrDevices;
                            SelectTDA = Serial[NrDevices].Remove(Serial[NrDevices].Length - 1, 1); // Ignore the last character
                        }
                    }
                    else
                    {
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

        /// <summary>
        /// Lists the adapters of the driver, picks the TDA5230 pair through SelectDevice and opens
        /// its channels by serial number. Without a TDA5230 the handles stay null.
        /// </summary>
        public unsafe void ListAllDevices()
        {
            uint NumDevs = 0;
            // A failed count is treated as no devices, which leaves both handles null.
            this.ftStatus = Module.FT_CreateDeviceInfoList(&NumDevs);
            if (this.ftStatus != (uint)FT_STATUS.FT_OK)
            {
                NumDevs = 0;
            }
            this.NrDevices = NumDevs;
            string[] Descriptions = new string[NumDevs];
            string[] Serial = new string[NumDevs];
            // The stackalloc is sized from the count, and with 0 devices the driver is not asked
            // for the list.
            _ft_device_list_info_node* DevInfo = stackalloc _ft_device_list_info_node[(int)NumDevs];
            if (NumDevs > 0)
            {
                this.ftStatus = Module.FT_GetDeviceInfoList(DevInfo, &NumDevs);
            }
            for (int i = 0; i < Descriptions.Length; i++)
            {
                // new string(sbyte*) copies each fixed field up to its first zero byte.
                Descriptions[i] = new string(DevInfo[i].Description);
                Serial[i] = new string(DevInfo[i].SerialNumber);
            }

            int[] ID = this.SelectDevice(Descriptions, Serial);
            if (ID[0] >= 0)
            {
                this.OpenChannel(this.USBChA, Descriptions[ID[0]], Serial[ID[0]], (uint)ID[0]);
                // ID[1] is 0 when no later entry pairs with channel A.
                if (ID[1] != 0)
                {
                    this.OpenChannel(this.USBChB, Descriptions[ID[1]], Serial[ID[1]], (uint)ID[1]);
                }
            }
        }

        /// <summary>
        /// Opens the device with serial number SerialNr into Channel.
        /// </summary>
        private unsafe void OpenChannel(USBChannel Channel, string Descriptor, string SerialNr, uint Device)
        {
            // These are the Win32 values for read and write access and for opening an existing
            // device. The last flag makes the driver treat the name as a serial number.
            const uint GENERIC_READ_WRITE = 0xC0000000;
            const uint OPEN_EXISTING = 3;
            const uint FILE_ATTRIBUTE_NORMAL = 0x80;
            const uint FT_OPEN_BY_SERIAL_NUMBER = 1;

            Channel.Descriptor = Descriptor;
            Channel.SerialNr = SerialNr;
            Channel.Device = Device;
            // The driver needs a zero-terminated ASCII name, and fixed keeps the array from moving
            // during the call.
            byte[] Name = System.Text.Encoding.ASCII.GetBytes(SerialNr + "\0");
            fixed (byte* pName = Name)
            {
                Channel.Handle = Module.FT_W32_CreateFile((sbyte*)pName, GENERIC_READ_WRITE, 0, null, OPEN_EXISTING,
                    FILE_ATTRIBUTE_NORMAL | FT_OPEN_BY_SERIAL_NUMBER, null);
            }
        }

        private void IntializeMembers()
        {
            // Both channels are created here, so they are real objects before any device is
            // opened.
            this.USBChA = new USBChannel();
            this.USBChB = new USBChannel();
        }

        private unsafe void CloseDevices()
        {
            // Channel B is closed only when closing channel A returns non-zero.
            this.ftStatus = (uint)Module.FT_W32_CloseHandle(this.USBChA.Handle);
            if (this.ftStatus != 0)
            {
                this.ftStatus = (uint)Module.FT_W32_CloseHandle(this.USBChB.Handle);
            }
        }

    }
}
