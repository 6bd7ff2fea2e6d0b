/*
 * Builds a balance sheet from every voucher line ever recorded, with no date filter. Lines are
 * loaded with their account heads, totalled per head in memory, signed by head type and sorted
 * into the view model's asset, liability or equity lists.
 */
using System.Data.Entity;
using System.Linq;
using System.Web.Mvc;
using MELROREN.Models;
using MELROREN.Models.DATAMODEL;
using MELROREN.Models.DATAMODEL.ViewModel;

namespace MELROREN.Controllers.PROD
{
    public class BalanceSheetItemController : Controller
    {
        private ApplicationDbContext db = new ApplicationDbContext();
        public ActionResult BalanceSheet()
        {
            var model = new BalanceSheetViewModel();

            // ToList runs the query first, so the grouping happens in memory on the loaded head
            // objects.
            var balanceQuery = db.VoucherDetails
                                .Include(x => x.AccountHead)
                                .ToList()
                                .GroupBy(x => x.AccountHead);

            foreach (var group in balanceQuery)
            {
                var head = group.Key;
                // Null sums become 0; assets show debits less credits, liabilities and equity the reverse.
                var amount = group.Sum(v => (v.Debit ?? 0) - (v.Credit ?? 0)) * (head.HeadType == "Asset" ? 1 : -1);

                var item = new BalanceSheetItem
                {
                    HeadName = head.HeadName,
                    Amount = amount
                };

                // Heads of any other type, such as income or expense, get no entry. For example, a
                // liability credited 1000 and never debited gives (0 - 1000) * -1 = 1000.
                switch (head.HeadType)
                {
                    case "Asset":
                        model.Assets.Add(item);
                        break;

                    case "Liability":
                        model.Liabilities.Add(item);
                        break;

                    case "Equity":
                        model.Equity.Add(item);
                        break;
                }
            }

            return View(model);
        }


    }
}
