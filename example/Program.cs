/*
 * Runs each data-library call once against the real data files and prints what comes back. Two
 * devices are added and looked up by type and number, and two update outcomes are recorded and
 * queried several ways. The history is then trimmed, and the equipment list is deleted and queried
 * again.
 */
using System;
using System.Collections.Generic;
using Data;
using VS802_Update.Cls;

// A caller of the data library: each job once, printing what came back.
// The data files are written beside Example.exe.
class Program
{
    /// <summary>
    /// Prints the count and then one line per device; a null list throws at list.Count.
    /// </summary>
    static void Print(string call, List<Equipment> list)
    {
        Console.WriteLine(call + ": " + list.Count);
        foreach (Equipment d in list)
            Console.WriteLine("  " + d.equip_type + " " + d.equip_number + " " + d.equip_xinghao + " hw " + d.hardware_version + " sw " + d.software_version + " mcu " + d.MCU_version + " " + d.IP + " " + d.MAC + " " + d.protocol);
    }

    static void Print(string call, List<Update_history> list)
    {
        Console.WriteLine(call + ": " + list.Count);
        foreach (Update_history h in list)
            Console.WriteLine("  " + h.equip_type + " " + h.equip_number + " " + h.time + " success " + h.success);
    }

    static void Main()
    {
        EquipmentSv equipment = new EquipmentSv();
        // dest_addr byte 0x12 becomes the type "12", and bytes 1 to 5 become the number
        // "01020304AB"; the queries below rely on this.
        equipment.Add(new DEVICE_BASE_INFO { dest_addr = new byte[] { 0x12, 0x01, 0x02, 0x03, 0x04, 0xAB }, dev_model = " Gateway ", hardware_version = "1.0", software_version = "2.1", mcu_version = "3.0", dest_ip = "192.0.2.10", mac = "00-11-22-33-44-55", protocol = "udp" });
        equipment.Add(new DEVICE_BASE_INFO { dest_addr = new byte[] { 0x34, 0x0A, 0x0B, 0x0C, 0x0D, 0x0E }, dev_model = " Sensor ", hardware_version = "1.1", software_version = "2.2", mcu_version = "3.1", dest_ip = "192.0.2.11", mac = "00-11-22-33-44-66", protocol = "tcp" });
        Print("EquipmentSv.GetListByEquip_type(\"12\")", equipment.GetListByEquip_type("12"));
        // The second device matches, since its bytes 1 to 5 (0A 0B 0C 0D 0E) give this number.
        Print("EquipmentSv.GetListByEquip_number(\"0A0B0C0D0E\")", equipment.GetListByEquip_number("0A0B0C0D0E"));

        Update_historySv history = new Update_historySv();
        history.Add(new DEVICE_INFO { dest_addr = new byte[] { 0x12, 0x01, 0x02, 0x03, 0x04, 0xAB }, result = true });
        history.Add(new DEVICE_INFO { dest_addr = new byte[] { 0x34, 0x0A, 0x0B, 0x0C, 0x0D, 0x0E }, result = false });
        Print("Update_historySv.GetList()", history.GetList());
        Print("Update_historySv.GetListByEquip_type(\"34\")", history.GetListByEquip_type("34"));
        Print("Update_historySv.GetListByEquip_number(\"01020304AB\")", history.GetListByEquip_number("01020304AB"));
        // The tests expect dashes in the number to be ignored and index 2 to keep both results;
        // the window of now ±1h covers the records just added.
        Print("Update_historySv.GetListBy(\"\", \"01-02-03-04-AB\", now -1h, now +1h, 2)", history.GetListBy("", "01-02-03-04-AB", DateTime.Now.AddHours(-1), DateTime.Now.AddHours(1), 2));
        // GetList runs after the trim, so the count shows what was left; two records are far below
        // 5000.
        Console.WriteLine("Update_historySv.Del_exceed_5000_records(): " + history.Del_exceed_5000_records() + ", " + history.GetList().Count + " left");

        Console.WriteLine("EquipmentSv.Del(): " + equipment.Del());
        // Repeats the first type query so the effect of Del shows.
        Print("EquipmentSv.GetListByEquip_type(\"12\")", equipment.GetListByEquip_type("12"));
    }
}
