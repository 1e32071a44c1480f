using System;
using System.Text;

namespace VS802_Update.Cls
{
    public static class Common
    {
        /// <summary>
        /// length bytes of data from start as upper-case hex with no separators.
        /// </summary>
        public static String ToHexString2(byte[] data, int start, int length)
        {
            StringBuilder sb = new StringBuilder(length * 2);
            for (int i = start; i < start + length; i++)
            {
                sb.Append(data[i].ToString("X2"));
            }
            return sb.ToString();
        }
    }
}
