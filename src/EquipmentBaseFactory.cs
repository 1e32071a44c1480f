/*
 * An abstract contract for an equipment store: add a device's base info, list devices by type or
 * number, and a bool-returning Del.
 */
using System;
using System.Collections.Generic;
using VS802_Update.Cls;

namespace Data
{
    public abstract class EquipmentBaseFactory
    {
        public abstract List<Equipment> GetListByEquip_type(String equip_type);

        public abstract List<Equipment> GetListByEquip_number(String equip_number);

        public abstract bool Del();

        public abstract void Add(DEVICE_BASE_INFO dev_info);
    }
}
