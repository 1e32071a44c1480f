/*
 * A serializable history entry; the time and the success flag are also strings.
 */
using System;

namespace Data
{
    [Serializable]
    public class Update_history
    {
        public String equip_type;
        public String equip_number;
        public String time;
        public String success;
    }
}
