/*
 * Stores one extra value per row for a CUSTCODE, tagged with a CustomerAdditionalDataType from the
 * request view models and kept as text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    public class CustomerAdditionalData
    {
        [Key]
        public int CustomerAdditionalDataID { get; set; }
        public string CUSTCODE { get; set; }
        public IXSAVIO.Model.ViewModel.Requests.CustomerAdditionalDataType DataType { get; set; }
        public string DataValue { get; set; }
    }
}
