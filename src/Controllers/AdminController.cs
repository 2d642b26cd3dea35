/*
 * Provides admin pages that list, add and delete users. They are open only when the session email
 * set by AccountController.login equals the fixed admin address. OnAuthorization runs before every
 * action in this controller and redirects anyone else to the login page. Index and Add create a
 * User only to carry a welcome string to the view through ViewBag.x.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using StackTutorial.Models;

namespace StackTutorial.Controllers
{
    public class AdminController : Controller
    {
        private stackdbEntities4 db = new stackdbEntities4();

        protected override void OnAuthorization(AuthorizationContext filterContext)
        {
            // Equals is called on the literal, so a null session value compares as false instead
            // of throwing.
            if (!"Admin@mail.example".Equals(Session["email"]))
            {
                filterContext.Result = RedirectToAction("login", "Account");
            }
        }

        // GET: Admin
        public ActionResult Index()
        {
            var x = new User();
            try
            {
                if (Session["name"] != null)
                {
                    x.session = "Welcome!  " + Session["name"].ToString();
                }
                else
                {
                    x.session = "";
                }
            }
            catch
            {
            }
            ViewBag.x = x;
            return View(db.Users.ToList());
        }

        public ActionResult Delete(int id)
        {
            // If no user has this id, nothing is removed. The request returns to the list either
            // way.
            User st = db.Users.Find(id);
            if (st != null)
            {
                db.Users.Remove(st);
                db.SaveChanges();
            }
            return RedirectToAction("Index","Admin");
        }

        public ActionResult Add()
        {
            var x = new User();
            try
            {
                if (Session["name"] != null)
                {
                    x.session = "Welcome!  " + Session["name"].ToString();
                }
                else
                {
                    x.session = "";
                }
            }
            catch
            {
            }
            ViewBag.x = x;
            
            return View();
        }

        /// <summary>
        /// Saves the bound User as posted and redirects to the refreshed list. The request must
        /// include a valid anti-forgery token.
        /// </summary>
        [ValidateAntiForgeryToken]
        public ActionResult AddUser(User st)
        {
            db.Users.Add(st);
            db.SaveChanges();
            return RedirectToAction("Index", "Admin");
        }
    }
}
