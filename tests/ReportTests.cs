/*
 * Seeds two vouchers and five heads before each test, then runs the trial balance, balance sheet
 * and income statement controllers and checks their models and exports. The January voucher falls
 * inside From to To, and the March one lies outside it. Reports bound to that range leave March
 * out, while the balance sheet and the Excel export with no dates take every line.
 */
using System;
using System.IO;
using System.Linq;
using System.Web.Mvc;
using ClosedXML.Excel;
using MELROREN.Controllers;
using MELROREN.Controllers.PROD;
using MELROREN.Models;
using MELROREN.Models.DATAMODEL;
using MELROREN.Models.DATAMODEL.ViewModel;
using MELROREN.Models.ViewModels;
using Rotativa;
using Xunit;

namespace MELROREN.Tests
{
    /// <summary>January: Cash 100 from Sales, Rent 30 from Cash. March: Cash 70 from Loan 50 and Capital 20. Each line leaves one side NULL.</summary>
    public class ReportTests : TestDatabase
    {
        /// <summary>
        /// January 1 to 31 takes the voucher dated the 10th and leaves out the March one.
        /// </summary>
        static readonly DateTime From = new DateTime(2024, 1, 1), To = new DateTime(2024, 1, 31);
        /// <summary>
        /// Each entry reads head, debit total, credit total and balance: Cash takes 100 in and 30
        /// out, 100 - 30 = 70, and Sales, credit only, gives 0 - 100 = -100.
        /// </summary>
        const string JanuaryBalances = "Cash 100 30 70; Rent 30 0 30; Sales 0 100 -100";

        public ReportTests()
        {
            var jan = new Voucher { VoucherDate = new DateTime(2024, 1, 10) };
            var mar = new Voucher { VoucherDate = new DateTime(2024, 3, 10) };
            var cash = new AccountHead { HeadName = "Cash", HeadType = "Asset" };
            // Every call reuses whatever head it is given, so the three Cash lines share one head
            // row.
            VoucherDetail Line(Voucher voucher, AccountHead head, decimal? debit, decimal? credit) => new VoucherDetail { Voucher = voucher, AccountHead = head, Debit = debit, Credit = credit };
            // Each call makes a new head, so Sales, Rent, Loan and Capital have one line each.
            VoucherDetail NewHead(Voucher voucher, string name, string type, decimal? debit, decimal? credit) => Line(voucher, new AccountHead { HeadName = name, HeadType = type }, debit, credit);
            using (var db = new ApplicationDbContext())
            {
                db.VoucherDetails.AddRange(new[] { Line(jan, cash, 100, null), NewHead(jan, "Sales", "Income", null, 100), NewHead(jan, "Rent", "Expense", 30, null), Line(jan, cash, null, 30),
                    Line(mar, cash, 70, null), NewHead(mar, "Loan", "Liability", null, 50), NewHead(mar, "Capital", "Equity", null, 20) });
                db.FiscalYears.AddRange(new[] { new FiscalYear { YearName = "2023", IsClosed = true }, new FiscalYear { YearName = "2024" } });
                // Vouchers and heads are added only through the lines' navigation properties, and
                // this single save stores them with the lines.
                db.SaveChanges();
            }
        }

        static string Balances(object model)
        {
            // Orders by name so the string does not depend on query order, and casts to int so
            // 70.00 prints as 70.
            return string.Join("; ", ((TrialBalanceVM)model).AccountBalances.OrderBy(b => b.AccountHeadName).Select(b => b.AccountHeadName + " " + (int)b.DebitTotal + " " + (int)b.CreditTotal + " " + (int)b.Balance));
        }

        [Fact]
        public void TrialBalanceTotalsTheRangeIncludingACreditOnlyHeadAndOffersTheOpenYears()
        {
            // Loan and Capital have lines only in March, and the expected string shows that heads
            // with no lines in the range are left out.
            var view = (ViewResult)new TrialBalanceController().Index(new TrialBalanceVM { FromDate = From, ToDate = To });
            Assert.Equal(JanuaryBalances, Balances(view.Model));
            // The 2023 year is closed, and the test expects only the open 2024 year in the list.
            Assert.Equal("2024", ((SelectList)view.ViewBag.FiscalYearId).Single().Text);
        }

        [Fact]
        public void PrintOpensItsViewWithNoModel()
        {
            Assert.Null(((ViewResult)new TrialBalanceController().TrialBalancePrint()).Model);
        }

        [Fact]
        public void PdfRendersThePrintViewWithTheBalances()
        {
            var pdf = (ViewAsPdf)new TrialBalanceController().ExportToPdf(From, To);
            // The PDF reuses the print view and names the download TrialBalance.pdf.
            Assert.Equal("TrialBalancePrint TrialBalance.pdf", pdf.ViewName + " " + pdf.FileName);
            // Its model holds the same January totals as the trial balance shown on screen.
            Assert.Equal(JanuaryBalances, Balances(pdf.Model));
        }

        [Fact]
        public void ExcelHasTheHeaderAndARowPerHead()
        {
            // With no dates, the export takes lines from both months.
            var file = (FileContentResult)new TrialBalanceController().ExportToExcel(null, null);
            var sheet = new XLWorkbook(new MemoryStream(file.FileContents)).Worksheet(1);
            Assert.Equal("Account Head", sheet.Cell(1, 1).GetString());
            // Row 1 is the header and rows 2 to 6 hold the five heads: Cash, Sales, Rent, Loan and
            // Capital.
            Assert.Equal(6, sheet.LastRowUsed().RowNumber());
        }

        [Fact]
        public void BalanceSheetSortsHeadsIntoItsSectionsAndLeavesIncomeAndExpenseOut()
        {
            var model = (BalanceSheetViewModel)((ViewResult)new BalanceSheetItemController().BalanceSheet()).Model;
            // Cash nets 100 - 30 + 70 = 140 from its debits, Loan 50 and Capital 20 come out
            // positive from their credits, and Sales and Rent appear in no section.
            Assert.Equal("Cash 140 Loan 50 Capital 20", string.Join(" ", new[] { model.Assets, model.Liabilities, model.Equity }.Select(s => s.Single().HeadName + " " + (int)s.Single().Amount)));
        }

        [Fact]
        public void IncomeStatementListsRevenuesAndExpensesForTheRangeOrTheLastMonth()
        {
            var model = (IncomeStatementViewModel)((ViewResult)new IncomeStatementController().IncomeStatement(From, To)).Model;
            // Within the range both show as positive amounts: Sales from its credit of 100, Rent
            // from its debit of 30.
            Assert.Equal("Sales 100 Rent 30", string.Join(" ", new[] { model.Revenues, model.Expenses }.Select(s => s.Single().HeadName + " " + (int)s.Single().Amount)));

            model = (IncomeStatementViewModel)((ViewResult)new IncomeStatementController().IncomeStatement(null, null)).Model;
            // With no dates, the range starts one month before today, and the test expects no
            // revenues in it.
            Assert.Equal(DateTime.Today.AddMonths(-1), model.FromDate);
            Assert.Empty(model.Revenues);
        }
    }
}
