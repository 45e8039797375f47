/*
 * Key-value entity for the Settings table. EF does not generate the string key SettingKey, so
 * callers must supply it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    [Table("Settings")]
    public class Setting
    {
        [Key]
        public string SettingKey { get; set; }
        public string SettingValue { get; set; }
    }
}
