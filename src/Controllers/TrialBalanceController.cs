/*
 * Builds a trial balance by totalling voucher detail debits and credits per account head over a
 * date range, then shows it on a form page or exports it. The GET Index fills a dropdown of open
 * fiscal years, and the POST Index runs its own grouping query only when both dates are given. The
 * PDF and Excel exports share GetTrialBalanceData, which treats a missing date as no limit on that
 * side. Every query goes through the one context field held by the controller instance.
 */
using MELROREN.Models;
using MELROREN.Models.DATAMODEL;
using MELROREN.Models.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Rotativa;
using ClosedXML.Excel;
using System.IO;

namespace MELROREN.Controllers
{
    public class TrialBalanceController : Controller
    {
        ApplicationDbContext db = new ApplicationDbContext();
        // GET: TrialBalance
        public ActionResult Index()
        {
            ViewBag.FiscalYearId = new SelectList(db.FiscalYears.Where(f => !f.IsClosed), "FiscalYearId", "YearName");
            return View(new TrialBalanceVM());
        }

        public ActionResult TrialBalancePrint()
        {
            return View();
        }

        [HttpPost]
        public ActionResult Index(TrialBalanceVM model)
        {
            ViewBag.FiscalYearId = new SelectList(db.FiscalYears.Where(f => !f.IsClosed), "FiscalYearId", "YearName", model.FiscalYearId);
            
            // If either date is missing, no query runs and the view gets the model's
            // AccountBalances as the form posted them.
            if (model.FromDate.HasValue && model.ToDate.HasValue)
            {
                // Both date bounds are inclusive. Grouping on the id and name pair gives one row
                // per head, and a head whose Debit or Credit values are all null sums to null,
                // which ?? turns into 0.
                var balances = db.VoucherDetails
                    .Where(vd => vd.Voucher.VoucherDate >= model.FromDate && vd.Voucher.VoucherDate <= model.ToDate)
                    .GroupBy(vd => new { vd.AccountHeadId, vd.AccountHead.HeadName })
                    .Select(g => new AccountBalance
                    {
                        AccountHeadId = g.Key.AccountHeadId,
                        AccountHeadName = g.Key.HeadName,
                        DebitTotal = g.Sum(x => x.Debit) ?? 0,
                        CreditTotal = g.Sum(x => x.Credit) ?? 0
                    });

                model.AccountBalances = balances.ToList();
            }

            return View(model);
        }

        public ActionResult ExportToPdf(DateTime? fromDate, DateTime? toDate)
        {
            var balances = GetTrialBalanceData(fromDate, toDate);
            var model = new TrialBalanceVM { FromDate = fromDate, ToDate = toDate, AccountBalances = balances };
            // Rotativa renders the TrialBalancePrint view with this model and sends it as a
            // download named TrialBalance.pdf.
            return new ViewAsPdf("TrialBalancePrint", model) { FileName = "TrialBalance.pdf" };
        }

        public ActionResult ExportToExcel(DateTime? fromDate, DateTime? toDate)
        {
            var balances = GetTrialBalanceData(fromDate, toDate);
            using (var workbook = new XLWorkbook())
            {
                var worksheet = workbook.Worksheets.Add("Trial Balance");
                worksheet.Cell(1, 1).Value = "Account Head";
                worksheet.Cell(1, 2).Value = "Debit Total";
                worksheet.Cell(1, 3).Value = "Credit Total";
                worksheet.Cell(1, 4).Value = "Balance";
                // Row 1 holds the headers, so data starts at row 2, with one row per account head
                // in the order the query returns them.
                int row = 2;
                foreach (var b in balances)
                {
                    worksheet.Cell(row, 1).Value = b.AccountHeadName;
                    worksheet.Cell(row, 2).Value = b.DebitTotal;
                    worksheet.Cell(row, 3).Value = b.CreditTotal;
                    worksheet.Cell(row, 4).Value = b.Balance;
                    row++;
                }
                worksheet.Range(1, 1, 1, 4).Style.Font.Bold = true;
                using (var stream = new MemoryStream())
                {
                    workbook.SaveAs(stream);
                    stream.Position = 0;
                    // The bytes are copied out before the stream and workbook are disposed by
                    // their using blocks.
                    return File(stream.ToArray(), "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", "TrialBalance.xlsx");
                }
            }
        }

        /// <summary>
        /// Groups by the AccountHead entity rather than by id and name, and allows open ranges. For
        /// example, a null fromDate with toDate 31 March takes every voucher up to that date, and
        /// both null take all vouchers.
        /// </summary>
        private List<AccountBalance> GetTrialBalanceData(DateTime? fromDate, DateTime? toDate)
        {
            return db.VoucherDetails
                .Where(v => (!fromDate.HasValue || v.Voucher.VoucherDate >= fromDate) && 
                            (!toDate.HasValue || v.Voucher.VoucherDate <= toDate))
                .GroupBy(v => v.AccountHead)
                .Select(g => new AccountBalance
                {
                    AccountHeadId = g.Key.AccountHeadId,
                    AccountHeadName = g.Key.HeadName,
                    DebitTotal = g.Sum(x => x.Debit) ?? 0,
                    CreditTotal = g.Sum(x => x.Credit) ?? 0
                }).ToList();
        }
    }
}
