/*
 * Stores upgrade history records in a binary file under the application's data folder, reading and
 * rewriting the whole list on each call. Add appends a timestamped result, GetListBy narrows the
 * list by type, number, time window and outcome, and Del_exceed_5000_records trims the oldest
 * entries so that at most 5000 remain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using VS802_Update.Cls;



namespace Data
{
    public class Update_historySv : Update_historytBaseFactory
    {
        String path = AppDomain.CurrentDomain.BaseDirectory + "data\\update_history.bin";

        private List<Update_history> ReadListMethod()
        {
            List<Update_history> list = new List<Update_history>();
            if (!File.Exists(path)) return list;

            FileStream fs =  new FileStream(path, FileMode.Open);
            try
            {
                BinaryFormatter deserializer = new BinaryFormatter();
                list = (List<Update_history>)deserializer.Deserialize(fs);
            }
            catch (Exception ex)
            {
                throw;
            }
            finally
            {
                fs.Close();
            }
            return list;
        }

        private void WriteListMethod(List<Update_history> list)
        {
            using (FileStream fs = new FileStream(path, FileMode.Create))
            {
                BinaryFormatter serializer = new BinaryFormatter();
                serializer.Serialize(fs, list);
            }
        }

        public override List<Update_history> GetList()
        {
            return ReadListMethod();
        }



        public override List<Update_history> GetListBy(String devTypeValue, String search_number, DateTime datetime1, DateTime datetime2, int upgrade_result_comboboxSelectedIndex)
        {
            List<Update_history> result = ReadListMethod();

            if (!String.IsNullOrEmpty(devTypeValue)) result = result.Where(d => d.equip_type == devTypeValue).ToList();

            // Dashes are removed from the search text before matching, so 12-34 matches a stored
            // number 1234.
            if (search_number.Length != 0) result = result.Where(d => d.equip_number == search_number.Replace("-", "")).ToList();

            //比较datetime1与datetime2
            string time1 = datetime1.ToString("yyyy-MM-dd HH:mm:ss");
            string time2 = datetime2.ToString("yyyy-MM-dd HH:mm:ss");
            // Times are stored as text in the same yyyy-MM-dd HH:mm:ss form, which has fixed width
            // and puts the most significant field first, so text order follows time order; both
            // bounds are inclusive to the second.
            result = result.Where(d => string.Compare(d.time, time1) >= 0).ToList();
            result = result.Where(d => string.Compare(d.time, time2) <= 0).ToList();

            // Index 2 keeps every outcome, while any other index keeps records whose success text
            // equals it, so 1 selects successes and 0 failures as Add stores them.
            if (upgrade_result_comboboxSelectedIndex == 2)
            {
            }
            else  result = result.Where(d => d.success == upgrade_result_comboboxSelectedIndex.ToString()).ToList();
            

            return result;
        }


        public override List<Update_history> GetListByEquip_type(String equip_type)
        {
            return ReadListMethod().Where(d => d.equip_type == equip_type).ToList();
        }



        public override List<Update_history> GetListByEquip_number(String equip_number)
        {
            return ReadListMethod().Where(d => d.equip_number == equip_number).ToList();
        }

        //删除历史记录超过5000
        public override bool Del_exceed_5000_records()
        {
            List<Update_history> list = ReadListMethod();
            // The file is only rewritten when the limit is exceeded, and the method returns true
            // either way.
            if (list.Count > 5000)
            {
                // Sorting by the time text puts the oldest first, so removing from the front drops
                // them; with 5003 records, 3 are removed and 5000 are kept.
                List<Update_history> list2 = list.OrderBy(d => d.time).ToList();
                int del_count = list2.Count - 5000;
                list2.RemoveRange(0, del_count);
                WriteListMethod(list2);
            }

            return true;

        }

        public override void Add(DEVICE_INFO dev_info)
        {
            Update_history d = new Update_history()
            {
                equip_type = dev_info.dest_addr[0].ToString("X2"),
                equip_number = Common.ToHexString2(dev_info.dest_addr, 1, 5),
                time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                success = (dev_info.result? 1:0).ToString()

            };
            List<Update_history> list = ReadListMethod();
            list.Add(d);
            WriteListMethod(list);
        }

    }
}
