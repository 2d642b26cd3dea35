/*
 * Serves the site's pages and stores posted articles and questions through one Entity Framework
 * context held by the controller. Most page actions build a User whose session text greets the
 * name kept in Session, put it in ViewBag.x for the view, and render; Tags and ViewQuestion also
 * pass every stored article or question. Save and SaveQ need Session["id"] from the login and
 * redirect to Account/login without it; otherwise they stamp the poster's id before saving. Search
 * filters articles by title in memory and returns them as JSON.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using StackTutorial.Models;

namespace StackTutorial.Controllers
{
    public class HomeController : Controller
    {
        /// <summary>
        /// Created with each controller instance; every action below reads and saves through it.
        /// </summary>
        stackdbEntities4 db = new stackdbEntities4();
        public ActionResult Index()
        {
            User q1 = new User();
            // Any exception, such as Session["image"] being missing while a name is set, falls
            // into the empty catch, leaving q1 with whatever was already assigned, and the page
            // still renders.
            try
            {
                if (Session["name"] != null)
                {
                    // Example: a Session name of "sam" gives "Welcome!  sam", with two spaces.
                    q1.session = "Welcome!  " + Session["name"].ToString();
                    q1.image = Session["image"].ToString();
                }
                else
                {
                    q1.session = "";
                    q1.image = "";
                }
            }
            catch
            {

            }
            // Views read the greeting from ViewBag.x rather than from a model.
            ViewBag.x = q1;
            return View();

        }

        public ActionResult About()
        {
            ViewBag.Message = "Your application description page.";
            User q1 = new User();
            try
            {
                if (Session["name"] != null)
                {
                    q1.session = "Welcome!  " + Session["name"].ToString();
                }
                else
                {
                    q1.session = "";
                }
            }
            catch
            {

            }
            ViewBag.x = q1;
            return View();
        }

        public ActionResult Contact()
        {
            ViewBag.Message = "Your contact page.";
            User q1 = new User();
            try
            {
                if (Session["name"] != null)
                {
                    q1.session = "Welcome!  " + Session["name"].ToString();
                }
                else
                {
                    q1.session = "";
                }
            }
            catch
            {

            }
            ViewBag.x = q1;
            return View();
        }

        public ActionResult AddArticle()
        {
            ViewBag.Message = "Add an Article.";
            User q1 = new User();
            try
            {
                if (Session["name"] != null)
                {
                    q1.session = "Welcome!  " + Session["name"].ToString();
                }
                else
                {
                    q1.session = "";
                }
            }
            catch
            {

            }
            ViewBag.x = q1;
            return View();
        }
        [HttpPost]
        public ActionResult Save(Article p)
        {
            // Without a stored id the user is sent to log in and nothing is saved.
            if (Session["id"] == null) return RedirectToAction("login", "Account");
            // The cast needs Session["id"] to hold a boxed int, and Session["name"] is expected to
            // be set alongside it.
            p.UID = (int)Session["id"]; p.Usession = Session["name"].ToString(); db.Articles.Add(p);
            db.SaveChanges(); return RedirectToAction("Index", "Home", new { m = "" });
        }
        public ActionResult Tags()
        {
            ViewBag.Message = "Tags.";
            User q1 = new User();
            try
            {
                if (Session["name"] != null)
                {
                    q1.session = "Welcome!  " + Session["name"].ToString();
                }
                else
                {
                    q1.session = "";
                }
            }
            catch
            {

            }
            ViewBag.x = q1;
            // Every article is loaded, unfiltered, as the view's model.
            return View(db.Articles.ToList());
        }

        public ActionResult ViewQuestion()
        {
            ViewBag.Message = "Questions.";
            User q1 = new User();
            try
            {
                if (Session["name"] != null)
                {
                    q1.session = "Welcome!  " + Session["name"].ToString();
                }
                else
                {
                    q1.session = "";
                }
            }
            catch
            {

            }
            ViewBag.x = q1;
            return View(db.Questions.ToList());
        }

        public ActionResult AskQues()
        {
            ViewBag.Message = "Ask Question.";
            User q1 = new User();
            try
            {
                if (Session["name"] != null)
                {
                    q1.session = "Welcome!  " + Session["name"].ToString();
                }
                else
                {
                    q1.session = "";
                }
            }
            catch
            {

            }
            ViewBag.x = q1;
            return View();

        }
        [HttpPost]
        public ActionResult SaveQ(Models.Question p)
        {
            if (Session["id"] == null) return RedirectToAction("login", "Account");
            // Only the id is stamped; unlike Save, no session name is copied onto the question.
            p.UID = (int)Session["id"];
            db.Questions.Add(p);
            db.SaveChanges(); return RedirectToAction("Index", "Home", new { m = "" });
        }
        public JsonResult Search(string v)
        {
            List<Article> r = new List<Article>();
            // ToList loads all articles first, so the title test below runs in C# row by row, not
            // in the database.
            foreach (Article i in db.Articles.ToList())
            {
                // A null v becomes "", which every title contains, so an empty search returns all
                // titled articles. Contains is case-sensitive: "MVC" matches "Intro to MVC" but
                // not "mvc basics".
                if (i.title != null && (i.title.Contains(v ?? "") || i.title.Equals(v)))
                {
                    r.Add(i);
                }
            }

            // AllowGet lets this answer GET requests, which MVC refuses for JSON results by
            // default.
            return Json(r, JsonRequestBehavior.AllowGet);
        }
    }
}
