/*
 * Carries the figures for the balance sheet and income statement views, each item a head name with
 * an amount, grouped into the sections those statements show.
 */
using System;
using System.Collections.Generic;

namespace MELROREN.Models.DATAMODEL.ViewModel
{
    public class BalanceSheetViewModel
    {
        /// <summary>
        /// These three lists start empty, so a section with no heads is an empty list and not null.
        /// </summary>
        public List<BalanceSheetItem> Assets { get; set; } = new List<BalanceSheetItem>();
        public List<BalanceSheetItem> Liabilities { get; set; } = new List<BalanceSheetItem>();
        public List<BalanceSheetItem> Equity { get; set; } = new List<BalanceSheetItem>();
    }

    public class BalanceSheetItem
    {
        public string HeadName { get; set; }
        public decimal Amount { get; set; }
    }

    public class IncomeStatementViewModel
    {
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        /// <summary>
        /// Unlike the balance sheet lists, these have no initializer and stay null until set.
        /// </summary>
        public List<IncomeStatementItem> Revenues { get; set; }
        public List<IncomeStatementItem> Expenses { get; set; }
    }

    public class IncomeStatementItem
    {
        public string HeadName { get; set; }
        public decimal Amount { get; set; }
    }
}
