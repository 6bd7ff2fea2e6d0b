/*
 * Runs the employee controller against a fresh SQLite database for each test. One helper stores
 * employees directly through the context, and another calls Index and unwraps its paged model. The
 * tests then cover listing, create, edit and details, checking views, redirects, status codes and
 * the stored rows. A posted file named with a script extension is used to make create and edit
 * posts invalid.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using MELROREN.Controllers;
using MELROREN.Models;
using MELROREN.Models.DATAMODEL;
using PagedList;
using Xunit;

namespace MELROREN.Tests
{
    public class EmployeeTests : TestDatabase
    {
        /// <summary>
        /// Adds every given employee in one SaveChanges and returns the first one's id, which EF
        /// fills in on save; called with no employees, employees[0] throws.
        /// </summary>
        static int Save(params Employee[] employees)
        {
            using (var db = new ApplicationDbContext())
            {
                db.Employee.AddRange(employees);
                db.SaveChanges();
                return employees[0].EmployeeId;
            }
        }

        /// <summary>
        /// Passes null as the third argument, and the tests expect that to give the first page of
        /// ten.
        /// </summary>
        static IPagedList<Employee> Index(string sortOrder, string searchString)
        {
            return (IPagedList<Employee>)((ViewResult)new EmployeeController().Index(sortOrder, searchString, null)).Model;
        }

        static int Status(ActionResult result)
        {
            return ((HttpStatusCodeResult)result).StatusCode;
        }

        /// <summary>
        /// Overrides only FileName; any other member throws NotImplementedException from the
        /// HttpPostedFileBase base class.
        /// </summary>
        class Script : HttpPostedFileBase
        {
            public override string FileName => "shell.aspx";
        }

        [Fact]
        public void IndexSearchesNameCodeAndContactSortsBothWaysAndPagesByTen()
        {
            // Ten filler rows, Zed0 to Zed9 with codes Z0 to Z9, plus the two named rows make
            // twelve, one more than a full page.
            Save(Enumerable.Range(0, 10).Select(i => new Employee { Name = "Zed" + i, EmployeeCode = "Z" + i })
                .Concat(new[] { new Employee { Name = "Alpha", EmployeeCode = "E2" }, new Employee { Name = "Beta", EmployeeCode = "E1", ContactNumber = "0182" } }).ToArray());

            // Search ignores case and matches part of the name, code or contact: aLP finds Alpha,
            // e1 finds only Beta's code E1, and 182 finds Beta's 0182.
            Assert.Equal(new[] { "Alpha", "Beta", "Beta" }, new[] { "aLP", "e1", "182" }.Select(s => Index(null, s).Single().Name));
            // The default is name ascending (Alpha); name_desc gives Zed9; Code puts E1 (Beta)
            // before E2 and the Z codes; code_desc gives Z9.
            Assert.Equal(new[] { "Alpha", "Zed9", "Beta", "Zed9" }, new[] { null, "name_desc", "Code", "code_desc" }.Select(s => Index(s, null).First().Name));
            Assert.Equal(10, Index(null, null).Count());
            // Twelve rows at ten a page give 10 rows on page one and two pages.
            Assert.Equal(2, Index(null, null).PageCount);
        }

        [Fact]
        public void CreateSavesAValidPostWithItsEducationsAndReturnsAnInvalidOne()
        {
            var controller = new EmployeeController();
            // A blank employee with no file and two blank education rows is accepted, redirected
            // to Index and stored with both rows.
            var result = controller.Create(new Employee(), null, new List<EmployeeEducation> { new EmployeeEducation(), new EmployeeEducation() });
            Assert.Equal("Index", ((RedirectToRouteResult)result).RouteValues["action"]);
            using (var db = new ApplicationDbContext())
            {
                // Single also proves that just one employee was stored.
                Assert.Equal(2, db.Employee.Include("Educations").Single().Educations.Count);
            }

            // The second post, with the script-named file, comes back as the view with a model
            // error and both dropdown lists refilled.
            var view = (ViewResult)controller.Create(new Employee(), new Script(), null);
            Assert.False(view.ViewData.ModelState.IsValid);
            Assert.NotNull(view.ViewBag.DesignationList);
            Assert.NotNull(view.ViewBag.DegreeList);
        }

        [Fact]
        public void EditAnswers400And404AndSavesAValidPost()
        {
            var id = Save(new Employee { Designation = "Technician" });
            // The GET marks the stored designation as the selected DesignationList item.
            Assert.Equal("Technician", ((SelectList)((ViewResult)new EmployeeController().Edit(id)).ViewBag.DesignationList).Single(i => i.Selected).Text);
            Assert.False(((ViewResult)new EmployeeController().Edit(new Employee { EmployeeId = id }, new Script())).ViewData.ModelState.IsValid);
            Assert.Equal(400, Status(new EmployeeController().Edit((int?)null)));
            // A missing id gives 400; id + 1 matches no row in this one-row database, so it gives
            // 404.
            Assert.Equal(404, Status(new EmployeeController().Edit(id + 1)));

            var controller = new EmployeeController();
            controller.Edit(new Employee { EmployeeId = id, Name = "Beta", EmployeeCode = "E1" }, null);
            // After a valid post the success message waits in TempData, and the row holds the new
            // name and code.
            Assert.Equal("Employee updated successfully.", controller.TempData["SuccessMessage"]);
            using (var db = new ApplicationDbContext())
            {
                Assert.Equal("Beta E1", db.Employee.Select(e => e.Name + " " + e.EmployeeCode).Single());
            }
        }

        [Fact]
        public void DetailsAnswers400And404AndShowsTheEducations()
        {
            // Saving the employee with its list also stores the SSC row, which Details has to load
            // for the last assertion.
            var id = Save(new Employee { Educations = new List<EmployeeEducation> { new EmployeeEducation { Degree = "SSC" } } });
            Assert.Equal(400, Status(new EmployeeController().Details(null)));
            Assert.Equal(404, Status(new EmployeeController().Details(id + 1)));
            Assert.Equal("SSC", ((Employee)((ViewResult)new EmployeeController().Details(id)).Model).Educations.Single().Degree);
        }
    }
}
