/*
 * Handles the account pages and actions: sign-up with an optional photo upload, login that copies
 * user fields into the session, logout that clears them, and an email availability check. Each
 * controller instance uses the stackdbEntities4 context in its field. Login and signup read the
 * Users table through it, and signup adds a row. Login sets the session keys name, email, image
 * and id, AdminController reads email, and logout clears all four, so these key names must stay
 * the same everywhere they are used.
 */
using System.Linq;
using System.Web;
using System.Web.Mvc;
using StackTutorial.Models;

namespace StackTutorial.Controllers
{
    public class AccountController : Controller
    {
        /// <summary>
        /// Every action of this controller instance uses this context for reading and writing
        /// Users.
        /// </summary>
        private stackdbEntities4 db = new stackdbEntities4();
        public ActionResult Details()
        {
            return View();
        }

        /// <summary>
        /// Loads every user into memory and compares each email with ==, which is exact and
        /// case-sensitive. The JSON message string can be fetched with a GET request.
        /// </summary>
        public JsonResult CheckUserName(string e)
        {
            foreach (var x in db.Users.ToList())
            {
                if (x.email == e)
                {
                    return Json("Email already registered", JsonRequestBehavior.AllowGet);
                }
            }
            return Json("Email available!", JsonRequestBehavior.AllowGet);
        }
        public ActionResult forgetpass()
        {
            return View();
        }

        public ActionResult login()
        {
            return View();
        }

        public ActionResult Signup()
        {
            return View();
        }

        public ActionResult validatelogin()
        {
            return View();
        }

        public ActionResult signerror()
        {
            return View();
        }

        [HttpPost]
        public ActionResult login(User l)
        {
            User u = null;
            try
            {
                // Both email and pass must match. FirstOrDefault gives null when no row matches,
                // and the code then redirects to validatelogin.
                u = db.Users.Where(x => x.email.Equals(l.email) && x.pass.Equals(l.pass)).FirstOrDefault();

            }
            catch
            {

                // If the query throws, the login view is shown again with no model.
                return View();
            }

            if (u != null)
            {
                Session["name"] = u.name;
                Session["email"] = u.email;
                Session["image"] = u.image;
                Session["id"] = u.Id;
                // This fixed admin email picks the landing page. AdminController.OnAuthorization
                // compares Session["email"] with the same value.
                if (u.email.Equals("Admin@mail.example"))
                {
                    return RedirectToAction("Index", "Admin");
                }
                return RedirectToAction("Index", "Home");
            }
            return RedirectToAction("validatelogin","Account", new { id = ""});
        }

        [HttpPost]
        public ActionResult Signup(User p)
        {
            if (ModelState.IsValid)
            {
                // A duplicate email is rejected before any file is read or saved, so a taken email
                // never leaves an uploaded file on disk.
                foreach (var x in db.Users.ToList())
                {
                    if (x.email == p.email)
                    {
                        return RedirectToAction("signerror", "Account", new { id = "" });
                    }
                }
                HttpPostedFileBase f = Request.Files["image"];
                // When no file is chosen, FileName is empty and the fixed default image name below
                // is used.
                var fileName = System.IO.Path.GetFileName(f.FileName);
                if (fileName == "")
                {
                    fileName = "be9317f9b8.jpg";
                } 
                else if (!new[] { ".jpg", ".jpeg", ".png", ".gif" }.Contains(System.IO.Path.GetExtension(fileName).ToLower()))
                {
                    ModelState.AddModelError("image", "The photo must be a .jpg, .png or .gif file.");
                    return View(p);
                }
                else
                {
                    // The client's file name is replaced by a new GUID in "N" format, which is 32
                    // hex digits, and only the extension is kept as sent. For example, photo.PNG
                    // becomes a 32-character name followed by .PNG.
                    fileName = System.Guid.NewGuid().ToString("N") + System.IO.Path.GetExtension(fileName);
                }
                var path = Server.MapPath("/Files/" + fileName);
                // With no upload, ContentLength is 0 and nothing is written, so the default image
                // must already exist under /Files.
                if (f.ContentLength > 0)
                {
                    f.SaveAs(path);
                }
                // The user stores the site-relative URL, not the physical path returned by
                // MapPath.
                p.image = "/Files/" + fileName;
                db.Users.Add(p);
                db.SaveChanges();
                return RedirectToAction("Index", "Home", new { id = "" });
            }

            return View(p);
        }

        /// <summary>
        /// Sets the four keys written by login to null instead of abandoning the whole session.
        /// </summary>
        public ActionResult logout()
        {
            Session["name"] = null;
            Session["email"] = null;
            Session["image"] = null;
            Session["id"] = null;
            return RedirectToAction("Index", "Home", new { id = "" });
        }

    }
}
