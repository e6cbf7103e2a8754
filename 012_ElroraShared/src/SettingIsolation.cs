/*
 * Flag values for where settings are scoped or stored; the values combine bitwise.
 */
using System;

namespace Elrora.Shared
{
    [Flags]
    public enum SettingIsolation
    {
        Unknown = 0x00,
        None = Unknown,
        BuiltIn = 0x01,
        Application = 0x02,
        User = 0x04,
        AllUsers = 0x08,
        Roaming = 0x10,
        ApplicationStartup = 0x20,
        Config = 0x40,
        /// <summary>
        /// All combines the seven flags 0x01 through 0x40, which gives 0x7F.
        /// </summary>
        All = BuiltIn | Application | User | AllUsers | Roaming | ApplicationStartup | Config
    }


}
