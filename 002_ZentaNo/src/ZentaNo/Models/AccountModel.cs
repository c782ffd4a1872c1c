/*
 * A drop-down item that also carries an account type.
 */
using System;
using ZentaNo.Enumerations;

namespace ZentaNo.Models
{
    public class AccountModel : DropDownItem
    {
        public AccountType Type { get; set; }
    }
}
