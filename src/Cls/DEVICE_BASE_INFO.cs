using System;

namespace VS802_Update.Cls
{
    public class DEVICE_BASE_INFO
    {
        // Byte 0 is the device type, bytes 1 to 5 its number.
        public byte[] dest_addr;
        public String dev_model;
        public String hardware_version;
        public String software_version;
        public String mcu_version;
        public String dest_ip;
        public String mac;
        public String comments;
        public String sec_code;
        public String protocol;
    }
}
