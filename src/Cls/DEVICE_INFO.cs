using System;

namespace VS802_Update.Cls
{
    /// <summary>
    /// A device with the outcome of its update.
    /// </summary>
    public class DEVICE_INFO : DEVICE_BASE_INFO
    {
        public bool result;
    }
}
