/*
 * Tests EquipmentSv and Update_historySv against the real data files in the test base directory.
 * The constructor deletes both files, so each test starts empty. Some tests seed the history file
 * directly with BinaryFormatter to control the times. The tests cover field mapping, Del, time
 * stamping, GetListBy filters, trimming to the newest 5000 records in time order, and Add failing
 * without overwriting a file it cannot read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using Data;
using VS802_Update.Cls;
using Xunit;

// One class, so that the tests, which share the two data files, run one at a time.
public class DataTests
{
    /// <summary>
    /// The tests write these paths themselves, so they rely on the services using the same files.
    /// </summary>
    static readonly string EquipmentFile = AppDomain.CurrentDomain.BaseDirectory + "data\\equipment.bin";
    static readonly string HistoryFile = AppDomain.CurrentDomain.BaseDirectory + "data\\update_history.bin";
    /// <summary>
    /// Used both to build seeded times and to parse stored ones, so stored times must use exactly
    /// this format.
    /// </summary>
    const string TimeFormat = "yyyy-MM-dd HH:mm:ss";

    public DataTests()
    {
        // File.Delete does nothing when the file is missing, so a first run also works.
        File.Delete(EquipmentFile);
        File.Delete(HistoryFile);
    }

    /// <summary>
    /// The number is "01020304" plus the hex of last, so 0xAB gives "01020304AB". The model uses
    /// the decimal byte, so 0x12 gives " M18 ".
    /// </summary>
    static DEVICE_INFO Device(byte type, byte last, bool result = false)
    {
        return new DEVICE_INFO
        {
            dest_addr = new byte[] { type, 0x01, 0x02, 0x03, 0x04, last },
            dev_model = " M" + type + " ",
            hardware_version = "hw",
            software_version = "sw",
            mcu_version = "mcu",
            dest_ip = "ip",
            mac = "mac",
            comments = "note",
            sec_code = "code",
            protocol = "p",
            result = result
        };
    }

    static Update_history Entry(string type, string number, DateTime time, string success)
    {
        return new Update_history { equip_type = type, equip_number = number, time = time.ToString(TimeFormat), success = success };
    }

    /// <summary>
    /// Replaces the whole history file with the given list, so a test controls every time and
    /// result.
    /// </summary>
    static void WriteHistory(List<Update_history> list)
    {
        using (FileStream fs = File.Create(HistoryFile))
        {
            new BinaryFormatter().Serialize(fs, list);
        }
    }

    [Fact]
    public void Equipment_AddedDevicesAreFoundByTypeAndNumber()
    {
        EquipmentSv sv = new EquipmentSv();
        sv.Add(Device(0x12, 0xAB));
        sv.Add(Device(0x34, 0xCD));

        // Assert.Single checks that exactly one device matches and returns it.
        Equipment d = Assert.Single(sv.GetListByEquip_type("12"));
        Assert.Equal("01020304AB", d.equip_number);
        // The test expects the padded model " M18 " to be stored trimmed.
        Assert.Equal("M18", d.equip_xinghao);
        Assert.Equal(new[] { "hw", "sw", "mcu", "ip", "mac", "note", "code", "p" },
            new[] { d.hardware_version, d.software_version, d.MCU_version, d.IP, d.MAC, d.comments, d.sec_code, d.protocol });
        // The number ending CD belongs only to the 0x34 device.
        Assert.Equal("34", Assert.Single(sv.GetListByEquip_number("01020304CD")).equip_type);
    }

    [Fact]
    public void Equipment_DelEmptiesTheList()
    {
        EquipmentSv sv = new EquipmentSv();
        sv.Add(Device(0x12, 0xAB));

        Assert.True(sv.Del());
        Assert.Empty(sv.GetListByEquip_type("12"));
    }

    [Fact]
    public void History_AddRecordsOutcomeAndTime()
    {
        Update_historySv sv = new Update_historySv();
        sv.Add(Device(0x12, 0xAB, true));
        sv.Add(Device(0x12, 0xAB, false));

        List<Update_history> list = sv.GetList();
        // Outcomes are expected as "1" and "0" in the order they were added.
        Assert.Equal(new[] { "1", "0" }, list.Select(h => h.success));
        DateTime time = DateTime.ParseExact(list[0].time, TimeFormat, null);
        // ParseExact fails here if the stored time departs from TimeFormat.
        Assert.True((DateTime.Now - time).TotalMinutes < 1);
    }

    [Fact]
    public void History_IsListedByTypeAndByNumber()
    {
        Update_historySv sv = new Update_historySv();
        sv.Add(Device(0x12, 0xAB, true));
        sv.Add(Device(0x34, 0xCD, true));

        Assert.Equal("01020304AB", Assert.Single(sv.GetListByEquip_type("12")).equip_number);
        Assert.Equal("34", Assert.Single(sv.GetListByEquip_number("01020304CD")).equip_type);
    }

    [Fact]
    public void History_GetListByFiltersTypeNumberTimeAndResult()
    {
        // A fixed date keeps the seeded times independent of the clock; the entry two days earlier
        // falls outside the ±1h window.
        DateTime now = new DateTime(2026, 12, 13, 12, 0, 0);
        WriteHistory(new List<Update_history>
        {
            Entry("12", "01020304AB", now, "1"),
            Entry("12", "01020304AB", now, "0"),
            Entry("34", "01020304CD", now, "1"),
            Entry("12", "01020304AB", now.AddDays(-2), "1"),
        });
        Update_historySv sv = new Update_historySv();
        DateTime from = now.AddHours(-1), to = now.AddHours(1);

        // An empty type and number apply no filter, and index 2 keeps both results: three entries
        // fall in the window.
        Assert.Equal(3, sv.GetListBy("", "", from, to, 2).Count);
        // Two entries are expected, so the dashed input must match the stored undashed number.
        Assert.Equal(2, sv.GetListBy("12", "01-02-03-04-AB", from, to, 2).Count);
        // Index 0 keeps only failures, so just the "0" entry of type 12 remains.
        Assert.Equal("0", Assert.Single(sv.GetListBy("12", "", from, to, 0)).success);
        // Index 1 keeps successes, in file order: 12, then 34.
        Assert.Equal(new[] { "12", "34" }, sv.GetListBy("", "", from, to, 1).Select(h => h.equip_type));
    }

    [Fact]
    public void History_DelExceed5000KeepsTheNewestInTimeOrder()
    {
        DateTime start = new DateTime(2026, 1, 1);
        // 5003 entries are written newest first (minutes 5002 down to 0), so keeping file order
        // would fail the check below.
        List<Update_history> list = Enumerable.Range(0, 5003).Reverse()
            .Select(i => Entry("12", "01020304AB", start.AddMinutes(i), "1")).ToList();
        WriteHistory(list);
        Update_historySv sv = new Update_historySv();

        Assert.True(sv.Del_exceed_5000_records());

        List<string> times = sv.GetList().Select(h => h.time).ToList();
        // Minutes 3 to 5002 in ascending order: the three oldest are dropped and the rest are
        // sorted by time.
        Assert.Equal(Enumerable.Range(3, 5000).Select(i => start.AddMinutes(i).ToString(TimeFormat)), times);
    }

    [Fact]
    public void UnreadableFilesAreNotOverwrittenByAdd()
    {
        // This text is not a serialized list, so the first read fails.
        File.WriteAllText(EquipmentFile, "not a list");
        File.WriteAllText(HistoryFile, "not a list");

        Assert.ThrowsAny<Exception>(() => new EquipmentSv().Add(Device(0x12, 0xAB)));
        Assert.ThrowsAny<Exception>(() => new Update_historySv().Add(Device(0x12, 0xAB)));
        // The unchanged text shows that each Add failed before writing anything.
        Assert.Equal("not a list", File.ReadAllText(EquipmentFile));
        Assert.Equal("not a list", File.ReadAllText(HistoryFile));
    }
}
