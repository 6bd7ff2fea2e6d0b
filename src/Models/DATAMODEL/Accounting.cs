/*
 * Holds the double-entry records: each voucher line ties a dated voucher to one account head and
 * carries a debit or a credit, and the reports total these lines by head and by the head's type.
 * Fiscal years only have a name and a closed flag.
 */
using System;

namespace MELROREN.Models.DATAMODEL
{
    public class AccountHead
    {
        public int AccountHeadId { get; set; }
        public string HeadName { get; set; }
        /// <summary>Asset, Liability, Equity, Income or Expense.</summary>
        public string HeadType { get; set; }
    }

    public class Voucher
    {
        public int VoucherId { get; set; }
        public DateTime VoucherDate { get; set; }
    }

    public class VoucherDetail
    {
        public int VoucherDetailId { get; set; }
        public int VoucherId { get; set; }
        public Voucher Voucher { get; set; }
        public int AccountHeadId { get; set; }
        public AccountHead AccountHead { get; set; }
        /// <summary>
        /// Either side may be null, and the tests fill only one side per line, so any sum over
        /// these columns has to count null as zero.
        /// </summary>
        public decimal? Debit { get; set; }
        public decimal? Credit { get; set; }
    }

    public class FiscalYear
    {
        public int FiscalYearId { get; set; }
        public string YearName { get; set; }
        public bool IsClosed { get; set; }
    }
}
