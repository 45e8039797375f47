/*
 * Entity describing an application page: its name, URL, active and under-development flags, an
 * optional parent page id and password-confirmation settings.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXSAVIO.Model.Model
{
    public class Page
    {
        public int PageId { get; set; }
        [StringLength(100)]
        public string? PageName { get; set; }
        public string? PageUrl { get; set; }
        public Boolean? isActive { get; set; }
        public int? ParentPageID { get; set; }
        /// <summary>
        /// Text stored on the page row itself, up to 150 characters; the two confirmation flags
        /// below are separate nullable booleans.
        /// </summary>
        [StringLength(150)]
        public string? PasswordConfirmation { get; set; }
        public bool? isUnderDevelopment { get; set; }
        public Boolean? NeedUserPasswordConfirmation { get; set; }
        public Boolean? NeedPagePasswordConfirmation { get; set; }
    }
}
