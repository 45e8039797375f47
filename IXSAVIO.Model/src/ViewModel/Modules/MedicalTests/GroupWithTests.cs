/*
 * A group id and name with its member tests as IdNameDropDown items; Tests starts null.
 */
using System;
using System.Collections.Generic;
using IXSAVIO.Model.Model;
using IXSAVIO.Model.ViewModel.Requests;

namespace IXSAVIO.Model.ViewModel.Modules.MedicalTests
{
    public class GroupWithTests
    {
        public int GroupId { get; set; }
        public string GroupName { get; set; }
        public List<IdNameDropDown> Tests { get; set; }
    }
}
