/*
 * Serves a student grid backed by Entity Framework. Index returns the page view. FlexigridList
 * filters, sorts and pages students into JSON rows of id plus cell values. AddStudent shows and
 * saves a create-or-edit form, and DelStudent deletes a comma-separated list of IDs. All actions
 * share one context field that is created per controller instance and disposed with it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using FlexGridDemo.Models;
using FlexGridDemo.Extensions;

namespace FlexGridDemo.Controllers
{
    public class HomeController : Controller
    {
        private readonly GridDbContext db = new GridDbContext();


        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// page is 1-based and rp is rows per page; qtype names a Student property and query is the
        /// substring to match in it.
        /// </summary>
        public JsonResult FlexigridList(int page, int rp, string qtype, string query, string sortname, string sortorder)
        {
            var students = db.Students.Select(c => c);

            if (!string.IsNullOrEmpty(qtype) && !string.IsNullOrEmpty(query))
            {
                students = students.Like(qtype, query);
            }

            if (!string.IsNullOrEmpty(sortname) && !string.IsNullOrEmpty(sortorder))
            {

                // sortname must be an exact Student property name; any sortorder other than "asc"
                // sorts descending.
                students = students.OrderBy(sortname, (sortorder == "asc"));
            }
            else
                students = students.OrderBy(c => c.ID);
            // Count runs before paging, so total covers every filtered row, not just this page.
            int total = students.Count();
            // For example, page 3 with rp 10 skips 20 rows and returns rows 21 to 30.
            students = students.Skip((page - 1) * rp).Take(rp);


            List<object> list = new List<object>();
            foreach (var student in students)
            {
                // Cell values follow the order ID, Name, Age, Address, Mobile, QQ, Description, so
                // the client's columns must use the same order.
                List<string> info = new List<string> { student.ID.ToString(), student.Name, student.Age.ToString(), student.Address, student.Mobile, student.QQ, student.Description };
                list.Add(new { id = student.ID, cell = info });
            }

            return Json(new { page = page, total = total, rows = list }, JsonRequestBehavior.AllowGet);
        }

        public ActionResult AddStudent(int id = 0)
        {
            // An id of 0 or less gives a blank Student for creation; Find returns null when no row
            // has that id.
            Student student = id > 0 ? db.Students.Find(id) : new Student();
            return View(student);
        }

        [HttpPost]
        public ActionResult AddStudent(Student student, FormCollection fc)
        {
            // Copies posted form values onto the bound student once more before it is saved.
            TryUpdateModel(student, fc);
            // ID 0 means the form was for a new record; otherwise the whole entity is marked
            // modified, so every column is written back.
            if (student.ID == 0)
                db.Students.Add(student);
            else
                db.Entry(student).State = System.Data.Entity.EntityState.Modified;
            db.SaveChanges();
            return RedirectToAction("Index");
        }

        [HttpPost]
        public ActionResult DelStudent(string ids)
        {
            // For example, "3,7" deletes students 3 and 7; a non-numeric item makes int.Parse
            // throw before SaveChanges, so nothing is deleted.
            string[] strIds = ids.Split(',');
            foreach (string strId in strIds)
            {
                Student student = db.Students.Find(int.Parse(strId));
                if (student != null)
                    db.Entry(student).State = System.Data.Entity.EntityState.Deleted;
            }
            // All deletions are committed together in this single save.
            db.SaveChanges();
            return Json(true);
        }

        protected override void Dispose(bool disposing)
        {
            db.Dispose();
            base.Dispose(disposing);
        }
    }
}
