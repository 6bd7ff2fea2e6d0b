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
            // The current moment in Bangladesh time (UTC+6), so after 18:00 UTC it is already the
            // next day there.
            DateTime bdTime = ToBdTime(DateTime.UtcNow);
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

        public static DateTime ToBdTime(DateTime dateTime)
        {
            // ConvertTimeFromUtc throws if the argument's Kind is Local. Windows names the zone
            // "Bangladesh Standard Time", Linux by its IANA id "Asia/Dhaka".
            var zoneId = Environment.OSVersion.Platform == PlatformID.Win32NT ? "Bangladesh Standard Time" : "Asia/Dhaka";
            return TimeZoneInfo.ConvertTimeFromUtc(dateTime, TimeZoneInfo.FindSystemTimeZoneById(zoneId));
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
