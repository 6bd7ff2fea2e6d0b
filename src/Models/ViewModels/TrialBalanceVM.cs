/*
 * Holds the trial balance filter, an optional fiscal year or date range, and the per-head totals
 * it produced.
 */
using System;
using System.Collections.Generic;

namespace MELROREN.Models.ViewModels
{
    public class TrialBalanceVM
    {
        public int? FiscalYearId { get; set; }
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
        public List<AccountBalance> AccountBalances { get; set; }
    }

    public class AccountBalance
    {
        public int AccountHeadId { get; set; }
        public string AccountHeadName { get; set; }
        public decimal DebitTotal { get; set; }
        public decimal CreditTotal { get; set; }
        /// <summary>
        /// Debit minus credit, so a credit-heavy head comes out negative: debits 0 and credits 100
        /// give -100.
        /// </summary>
        public decimal Balance { get { return DebitTotal - CreditTotal; } }
    }
}
