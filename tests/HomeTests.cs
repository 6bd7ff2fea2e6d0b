/*
 * Checks the dashboard figures on an empty database and the conversion from UTC to Bangladesh
 * time.
 */
using System;
using System.Web.Mvc;
using MELROREN.Controllers;
using Xunit;

namespace MELROREN.Tests
{
    public class HomeTests : TestDatabase
    {
        [Fact]
        public void DashboardReturnsItsViewWithTheFigures()
        {
            var result = (ViewResult)new HomeController().Index();
            Assert.Equal(0, result.ViewBag.totalSale);
            Assert.Equal(0, result.ViewData["Stocks"]);
        }

        [Fact]
        public void BangladeshTimeIsSixHoursAheadOfUtc()
        {
            var utc = new DateTime(2024, 3, 1, 19, 30, 0, DateTimeKind.Utc);
            // 19:30 UTC plus six hours crosses midnight, giving 1:30 on 2 March.
            Assert.Equal(new DateTime(2024, 3, 2, 1, 30, 0), HomeController.ToBdTime(utc));
        }
    }
}
