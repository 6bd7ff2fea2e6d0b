/*
 * Builds an income statement for a date range. Voucher lines whose voucher date falls within the
 * range, both ends included, are loaded with their heads. Income heads and expense heads are then
 * each grouped by head name and summed, so each shows a positive amount in its normal direction.
 */
using MELROREN.Models;
using MELROREN.Models.DATAMODEL.ViewModel;
using System;
using System.Data.Entity;
using System.Linq;
using System.Web.Mvc;

namespace MELROREN.Controllers.PROD
{
    public class IncomeStatementController : Controller
    {
        private ApplicationDbContext db = new ApplicationDbContext();

        public ActionResult IncomeStatement(DateTime? fromDate, DateTime? toDate)
        {
            // Missing dates default to the month ending today.
            var model = new IncomeStatementViewModel
            {
                FromDate = fromDate ?? DateTime.Today.AddMonths(-1),
                ToDate = toDate ?? DateTime.Today
            };

            // Load data
            var vouchers = db.VoucherDetails
                .Include(x => x.AccountHead)
                .Where(x => x.Voucher.VoucherDate >= model.FromDate && x.Voucher.VoucherDate <= model.ToDate)
                .ToList();

            // Revenue: credit - debit per head
            model.Revenues = vouchers.Where(x => x.AccountHead.HeadType == "Income")
                                    .GroupBy(x => x.AccountHead.HeadName)
                                    .Select(g => new IncomeStatementItem
                                    {
                                        HeadName = g.Key,
                                        Amount = g.Sum(x => (x.Credit ?? 0) - (x.Debit ?? 0))
                                    }).ToList();

            // Grouping by name merges heads that share a name. For example, debits of 300 and
            // credits of 20 give an expense of 280. Heads of other types are left out of both
            // lists.
            model.Expenses = vouchers.Where(x => x.AccountHead.HeadType == "Expense")
                                    .GroupBy(x => x.AccountHead.HeadName)
                                    .Select(g => new IncomeStatementItem
                                    {
                                        HeadName = g.Key,
                                        Amount = g.Sum(x => (x.Debit ?? 0) - (x.Credit ?? 0))
                                    }).ToList();

            return View(model);
        }
    }
}
