/*
 * A serializable record of one device as stored in the equipment data file, with every property
 * held as a string.
 */
using System;
using System.Runtime.Serialization;

namespace Data
{
    [Serializable]
    public class Equipment
    {
        /// <summary>
        /// The tests expect the device type as two upper-case hex digits, for example "12".
        /// </summary>
        public String equip_type;
        public String equip_number;
        public String equip_xinghao;
        public String hardware_version;
        public String software_version;
        public String MCU_version;
        public String IP;
        public String MAC;
        public String comments;
        public String sec_code;
        // Files saved before protocol existed load with null here.
        [OptionalField]
        public String protocol;
    }
}
