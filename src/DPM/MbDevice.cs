namespace DPM
{
    /// <summary>
    /// One instrument found by the device scan: a row of the scan table in the serial setup
    /// dialog (ThmFactoryControl.mb_device).
    /// </summary>
    public class MbDevice
    {
        /// <summary>Station ID that answered.</summary>
        public byte id;
        /// <summary>Index of the baud rate (9600, 19200, 38400, 57600, 115200).</summary>
        public int baud_id;
        /// <summary>Index of the frame type ("None-8Bit-1Stop" ... "Odd-8Bit-2Stop").</summary>
        public int data_type;
        public string baud_string = "";
        public string data_type_string = "";
        public string model_name = "";
        public string fw_version = "";
    }
}
