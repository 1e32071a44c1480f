/*
 * Keeps a device list in one binary file under the application's data folder, loading and
 * rewriting the whole list on every call. Queries filter the loaded list by type or number, Add
 * appends one record built from device info, and Del replaces the file's contents with an empty
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using VS802_Update.Cls;


namespace Data
{
    public class EquipmentSv : EquipmentBaseFactory
    {
        String path = AppDomain.CurrentDomain.BaseDirectory + "data\\equipment.bin";

        /// <summary>
        /// Returns an empty list when the file does not exist yet, so queries before any write
        /// return nothing rather than failing.
        /// </summary>
        private List<Equipment> ReadListMethod()
        {
            List<Equipment> list = new List<Equipment>();
            if (!File.Exists(path)) return list;

            FileStream fs = new FileStream(path, FileMode.Open);
            // A read failure, such as a truncated or unreadable file, is passed on to the caller, so
            // Add never overwrites contents it could not read.
            try
            {
                BinaryFormatter deserializer = new BinaryFormatter();
                list = (List<Equipment>)deserializer.Deserialize(fs);
            }
            catch (Exception ex)
            {
                throw;
            }
            finally
            {
                fs.Close();
            }

            //为增加额外属性预留
            foreach(var t in list)
            {
                // Records stored without a protocol get an empty string, so code reading the list
                // never sees null in that field.
                if (t.protocol == null) t.protocol = "";
            }


            return list;
        }

        private void WriteListMethod(List<Equipment> list)
        {
            // FileMode.Create truncates an existing file, so the list written fully replaces the
            // earlier contents.
            using (FileStream fs = new FileStream(path, FileMode.Create))
            {
                BinaryFormatter serializer = new BinaryFormatter();
                serializer.Serialize(fs, list);
            }
        }



        public override List<Equipment> GetListByEquip_type(String equip_type)
        {
            return ReadListMethod().Where(d => d.equip_type == equip_type).ToList();
        }



        public override List<Equipment> GetListByEquip_number(String equip_number)
        {
            return ReadListMethod().Where(d => d.equip_number == equip_number).ToList();
        }

        public override bool Del()
        {
            // Clearing writes an empty list instead of deleting the file, so later reads still
            // find a file holding a list.
            WriteListMethod(new List<Equipment>());
            return true;
        }

        public override void Add(DEVICE_BASE_INFO dev_info)
        {
            // The first address byte, as two uppercase hex digits, becomes the type, and the
            // number is built by Common.ToHexString2 from dest_addr starting at index 1.
            Equipment d = new Equipment()
            {
                equip_type = dev_info.dest_addr[0].ToString("X2"),
                equip_number = Common.ToHexString2(dev_info.dest_addr,1,5),
                equip_xinghao = dev_info.dev_model.Trim(),
                hardware_version = dev_info.hardware_version,
                software_version = dev_info.software_version,
                MCU_version = dev_info.mcu_version,
                IP = dev_info.dest_ip,
                MAC = dev_info.mac,
                comments = dev_info.comments,
                sec_code = dev_info.sec_code,
                protocol = dev_info.protocol
            };
            // Reading, appending and writing are separate steps, so the new record is placed after
            // every entry already in the file.
            List<Equipment> list = ReadListMethod();
            list.Add(d);
            WriteListMethod(list);

        }

    }
}
