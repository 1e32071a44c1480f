/*
 * An abstract contract for the update-history store: record an outcome, list everything, filter by
 * type or number or by a combined query, and trim past 5000 records.
 */
using System;
using System.Collections.Generic;
using VS802_Update.Cls;

namespace Data
{
    public abstract class Update_historytBaseFactory
    {
        public abstract List<Update_history> GetList();

        /// <summary>
        /// The tests use index 0 for failures, 1 for successes and 2 for both.
        /// </summary>
        public abstract List<Update_history> GetListBy(String devTypeValue, String search_number, DateTime datetime1, DateTime datetime2, int upgrade_result_comboboxSelectedIndex);

        public abstract List<Update_history> GetListByEquip_type(String equip_type);

        public abstract List<Update_history> GetListByEquip_number(String equip_number);

        public abstract bool Del_exceed_5000_records();

        public abstract void Add(DEVICE_INFO dev_info);
    }
}
