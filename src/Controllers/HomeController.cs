using System;
using System.Web;
using System.Web.Mvc;
using System.Data.Entity;
using MELROREN.Models;

namespace MELROREN.Controllers
{
    public class HomeController : Controller
    {
        private ApplicationDbContext db = new ApplicationDbContext();

        public ActionResult Index()
        {
            // UtcNow.Date truncates to midnight UTC before converting, so the result is 06:00
            // Bangladesh time (UTC+6) of the UTC calendar day, e.g. 2024-03-01 00:00 UTC gives
            // 2024-03-01 06:00.
            DateTime bdTime = ToBdTIme(DateTime.UtcNow.Date);
            DateTime oneMonthBefore = bdTime.AddMonths(-1).Date;

            // Dashboard figures are fixed at zero; the computed dates are not used here.
            ViewBag.totalSale = 0;
            ViewBag.totalProduction = 0;
            ViewBag.milkCollection = 0;
            ViewBag.totalDue = 0;

            ViewBag.totalSaleToday = 0;
            ViewBag.totalProductionToday = 0;
            ViewBag.milkCollectionToday = 0;
            ViewBag.totalDueToday = 0;

            ViewData["CustomerSalesStat"]= 0;

            ViewData["Stocks"] = 0;

            return View();
        }

        public static DateTime ToBdTIme(DateTime dateTime)
        {
            // ConvertTimeFromUtc throws if the argument's Kind is Local; FindSystemTimeZoneById
            // throws if the Windows zone id is absent.
            return TimeZoneInfo.ConvertTimeFromUtc(dateTime, TimeZoneInfo.FindSystemTimeZoneById("Bangladesh Standard Time"));
        }

        public ActionResult About()
        {
            ViewBag.Message = "Your application description page.";

            return View();
        }

        public ActionResult Contact()
        {
            ViewBag.Message = "Your contact page.";

            return View();
        }
    }
}
