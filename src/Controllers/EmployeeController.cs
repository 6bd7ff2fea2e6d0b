/*
 * Manages employee records through MVC actions: creating one with an optional photo and its
 * education rows, listing them with search, sort and paging, editing the stored record, and
 * showing details with educations loaded. All actions share one database context per controller
 * instance, and Dispose releases it. Each POST calls CheckImage before testing ModelState.IsValid,
 * so a disallowed file extension sends the form back and nothing is saved or written to disk.
 * Dropdown lists are rebuilt every time a form is rendered, because ViewBag holds values only for
 * the current request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Web;
using System.Web.Mvc;
using MELROREN.Models;
using MELROREN.Models.DATAMODEL;
using System.Data.Entity;
using System.Web.UI;
using System.IO;
using System.Web.ModelBinding;
using PagedList;


namespace MELROREN.Controllers
{
    public class EmployeeController : Controller
    {
        /// <summary>
        /// Every action reads and saves through this one context, so tracked entities from Find are
        /// updated in place by SaveChanges.
        /// </summary>
        private ApplicationDbContext db = new ApplicationDbContext();

        // GET: Employee/Create
        public ActionResult Create()
        {
            // The form needs these choices each time it is shown, so the POST action builds the
            // same lists again when validation fails.
            ViewBag.DesignationList = new SelectList(new[]
             {
        "Software Engineer",
        "System Analyst",
        "HR Manager",
        "Accounts Officer",
        "Technician"
    });

            ViewBag.DegreeList = new SelectList(new[]
            {
        "SSC",
        "HSC",
        "B.Sc",
        "M.Sc",
        "Diploma",
        "PhD"
    });


            return View();
        }

        // POST: Employee/Create
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Create([Bind] Employee employee,
            HttpPostedFileBase ImageFile,
            List<EmployeeEducation> Educations)
        {
            // A null file adds no error, so the photo stays optional; only a present file with a
            // disallowed extension makes ModelState invalid.
            CheckImage(ImageFile);
            if (ModelState.IsValid)
            {
                // An empty upload with ContentLength 0 is skipped like a missing one, so ImagePath
                // keeps whatever value the form bound.
                if (ImageFile != null && ImageFile.ContentLength > 0)
                {
                    string uploadDir = Server.MapPath("~/Uploads");
                    if (!Directory.Exists(uploadDir))
                    {
                        Directory.CreateDirectory(uploadDir);
                    }

                    // Only the extension of the client name is kept, so "me.PNG" becomes a new
                    // Guid followed by ".PNG" and two uploads never share a name.
                    string fileName = Guid.NewGuid() + Path.GetExtension(ImageFile.FileName);
                    string filePath = Path.Combine(uploadDir, fileName);
                    ImageFile.SaveAs(filePath);

                    employee.ImagePath = "/Uploads/" + fileName;  // Save relative URL
                }

                // The bound education rows hang off the new employee, so the single SaveChanges
                // below inserts them together with it.
                employee.Educations = Educations;
                db.Employee.Add(employee);
                db.SaveChanges();
                return RedirectToAction("Index");
            }

            ViewBag.DesignationList = new SelectList(new[]
            {
        "Software Engineer",
        "System Analyst",
        "HR Manager",
        "Accounts Officer",
        "Technician"
            });

            ViewBag.DegreeList = new SelectList(new[]
            {
        "SSC",
        "HSC",
        "B.Sc",
        "M.Sc",
        "Diploma",
        "PhD"
            });



            return View(employee);
        }



        // GET: Employee
        public ActionResult Index(
    string sortOrder,
    string searchString,
    int? page)
        {
            ViewBag.CurrentSort = sortOrder;
            // With no sortOrder the list is name ascending, so the name link offers "name_desc";
            // any other value makes it offer "", which returns to name ascending.
            ViewBag.NameSortParm = String.IsNullOrEmpty(sortOrder) ? "name_desc" : "";
            // The code link flips between "Code" and "code_desc", and from any other order it
            // starts at "Code".
            ViewBag.CodeSortParm = sortOrder == "Code" ? "code_desc" : "Code";

            // The query stays IQueryable, so search, sort and paging are combined and run in the
            // database as one query.
            var employees = db.Employee.AsQueryable();

            if (!String.IsNullOrEmpty(searchString))
            {
                // A substring match on any of the three fields keeps the row, e.g. "017" finds
                // that digit run in a contact number.
                employees = employees.Where(e => e.Name.Contains(searchString)
                                              || e.EmployeeCode.Contains(searchString)
                                              || e.ContactNumber.Contains(searchString));
            }

            switch (sortOrder)
            {
                case "name_desc":
                    employees = employees.OrderByDescending(e => e.Name);
                    break;
                case "Code":
                    employees = employees.OrderBy(e => e.EmployeeCode);
                    break;
                case "code_desc":
                    employees = employees.OrderByDescending(e => e.EmployeeCode);
                    break;
                // Unknown or missing values fall here; some ordering is always applied because
                // paging needs a stable order.
                default:
                    employees = employees.OrderBy(e => e.Name);
                    break;
            }

            // Stored so the paging and sort links can carry the current search forward.
            ViewBag.CurrentFilter = searchString;

            int pageSize = 10;
            // A missing page means page 1; page 3 with size 10 shows rows 21 to 30.
            int pageNumber = (page ?? 1);

            return View(employees.ToPagedList(pageNumber, pageSize));
        }





        // GET: Employee/Edit/5
        public ActionResult Edit(int? id)
        {
            if (id == null)
            {
                return new HttpStatusCodeResult(HttpStatusCode.BadRequest);
            }

            Employee employee = db.Employee.Find(id);
            if (employee == null)
            {
                return HttpNotFound();
            }

            // The stored designation is passed as the selected value, so the form opens with the
            // current choice highlighted when it is in this list.
            ViewBag.DesignationList = new SelectList(new[]
            {
              "Manager",
              "Officer",
              "Developer",
              "Designer",
              "Support",
              "Software Engineer", "System Analyst", "HR Manager", "Accounts Officer", "Technician"
                },employee.Designation);

            return View(employee);
        }


        // POST: Employee/Edit/5
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Edit(Employee model, HttpPostedFileBase ImageFile)
        {
            CheckImage(ImageFile);
            if (ModelState.IsValid)
            {
                // The stored entity is reloaded and fields are copied one by one, so anything not
                // listed here, such as the educations, keeps its stored value.
                var employee = db.Employee.Find(model.EmployeeId);
                if (employee == null) return HttpNotFound();

                // Primary information update logic
                employee.Name = model.Name;
                employee.Designation = model.Designation;
                employee.EmployeeCode = model.EmployeeCode;
                employee.JoiningDate = model.JoiningDate;
                employee.DateOfBirth = model.DateOfBirth;
                employee.Gender = model.Gender;
                employee.BloodGroup = model.BloodGroup;
                employee.NationalId = model.NationalId;
                employee.MaritalStatus = model.MaritalStatus;

                employee.ContactNumber = model.ContactNumber;
                employee.Email = model.Email;
                employee.EmergencyContact = model.EmergencyContact;
                employee.PresentAddress = model.PresentAddress;
                employee.PermanentAddress = model.PermanentAddress;

                employee.WorkShifting = model.WorkShifting;
                employee.EmploymentType = model.EmploymentType;
                employee.Department = model.Department;
                employee.IsActive = model.IsActive;
                employee.Supervisor = model.Supervisor;

                // File upload logic
                if (ImageFile != null && ImageFile.ContentLength > 0)
                {
                    // The client base name is kept with a Guid added, e.g. "photo.jpg" becomes
                    // "photo_" plus a Guid plus ".jpg".
                    var fileName = Path.GetFileNameWithoutExtension(ImageFile.FileName);
                    var extension = Path.GetExtension(ImageFile.FileName);
                    var newFileName = fileName + "_" + Guid.NewGuid() + extension;
                    var path = Path.Combine(Server.MapPath("~/Uploads/EmployeeImages/"), newFileName);
                    // CreateDirectory does nothing when the folder already exists, so it is safe
                    // to call on every upload.
                    Directory.CreateDirectory(Server.MapPath("~/Uploads/EmployeeImages/"));
                    // The new file is written before the old one is removed, so a failed save
                    // leaves the previous image in place.
                    ImageFile.SaveAs(path);


                    // Delete old image if exists
                    if (!string.IsNullOrEmpty(employee.ImagePath))
                    {
                        // MapPath turns the stored virtual path, with or without a leading "~",
                        // into a disk path.
                        var oldImagePath = Server.MapPath(employee.ImagePath);
                        if (System.IO.File.Exists(oldImagePath))
                        {
                            System.IO.File.Delete(oldImagePath);
                        }
                    }

                    // The path is stored app-relative with a leading "~", unlike the form used by
                    // Create.
                    employee.ImagePath = "~/Uploads/EmployeeImages/" + newFileName;
                }

                // One SaveChanges writes the copied fields and any new ImagePath on the tracked
                // entity.
                db.SaveChanges();
                // TempData survives the redirect, so Index can show this message once.
                TempData["SuccessMessage"] = "Employee updated successfully.";
                return RedirectToAction("Index");
            }

            // On failure the posted model is shown again, with the posted designation preselected.
            ViewBag.DesignationList = new SelectList(new[]
           {
              "Manager",
              "Officer",
              "Developer",
              "Designer",
              "Support",
              "Software Engineer", "System Analyst", "HR Manager", "Accounts Officer", "Technician"
                },model.Designation);

            return View(model);
        }


        public ActionResult Details(int? id)
        {
            if (id == null)
            {
                return new HttpStatusCodeResult(HttpStatusCode.BadRequest);
            }

            // Include loads the education rows with the employee so the view can list them.
            Employee employee = db.Employee.Include("Educations").FirstOrDefault(e => e.EmployeeId == id);
            if (employee == null)
            {
                return HttpNotFound();
            }

            return View(employee);
        }







        // Only image files are kept, so the server runs no upload from the web root.
        private void CheckImage(HttpPostedFileBase imageFile)
        {
            // The extension is lower-cased before the check, so ".JPG" passes, while a name with
            // no extension gives "" and is rejected.
            if (imageFile != null && !new[] { ".jpg", ".jpeg", ".png", ".gif" }.Contains(Path.GetExtension(imageFile.FileName).ToLowerInvariant()))
            {
                ModelState.AddModelError("ImageFile", "The photo must be a .jpg, .jpeg, .png or .gif file.");
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The context is released only on an explicit dispose, not on a finalizer call.
            if (disposing)
            {
                db.Dispose();
            }
            base.Dispose(disposing);
        }
    }

}
