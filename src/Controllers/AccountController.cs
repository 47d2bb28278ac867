/*
 * Handles user accounts: sign-up, login, logout, password change, profile display and edit, and
 * profile photo upload. Credential checks, sign-up, password change and profile updates go through
 * the injected IsignRepository. Profile reads, the photo save and the email check use the
 * controller's own MyDatabaseEntities2 context. The signed-in user's id lives in session state,
 * written by validuser and read by the profile actions, so those actions expect a prior login.
 */
using foodOrder.Models;
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;


namespace foodOrder.Controllers
{
    public class AccountController : Controller
    {

        private IsignRepository signUp;
        MyDatabaseEntities2 db = new MyDatabaseEntities2();
        public AccountController(IsignRepository signUp1)
        {
            signUp = signUp1;

        }


        public ActionResult sign()
        {
            return View();
        }
        public ActionResult userProfile()
        {
            try
            {
                // A missing session value makes this cast throw, as does First when no row
                // matches. Both cases land in the catch, which renders the view with no model.
                var id = (int)Session["id"];
                sign userdata = db.signs.First(x => x.Id == id);
                ViewBag.Name = userdata;
                return View(userdata);
            }

            catch (Exception ex)
            {
                return View();
            }
        }
        [HttpPost]
        public ActionResult pic()
        {
            try
            {
                int id = (int)Session["id"];
                sign co = db.signs.First(x => x.Id == id);
                for (int i = 0; i < Request.Files.Count; i++)
                {
                    var photo = Request.Files[i];
                    // The name depends only on the user id, so user 7 always gets user7.jpg. Each
                    // upload replaces the previous file, and with several files in one request the
                    // last one saved is the one that stays.
                    var fileName = "user" + id + ".jpg";
                    photo.SaveAs(Server.MapPath("~/Files/" + fileName));
                    co.image = fileName;
                }
                // Marking the entity Modified makes SaveChanges write the new image name.
                db.Entry(co).State = System.Data.Entity.EntityState.Modified;
                db.SaveChanges();
                return RedirectToAction("userProfile");

            }
            catch (Exception ex)
            {
                return RedirectToAction("userProfile");
            }
        }
        public ActionResult choose()
        {
            return View();
        }
        public ActionResult updateProfile(sign s)
        {
            if (Session["id"] != null)
            {
                s.Id = (int)Session["id"];//Only the signed-in user's own profile
                signUp.updateProfile1(s);
                return RedirectToAction("userProfile");
            }
            return RedirectToAction("Index", "Home");
        }
        public ActionResult ChangePassword()
        {
            return View();
        }
        public ActionResult ChangePass(string name, string old, string new1, string renew)
        {
            int valid = signUp.changepass(name, old, new1, renew);
            // Only result 2 leads on to the admin menu; every other value shows the form again.
            if (valid == 2)
            {
                return RedirectToAction("ManageMenu", "Admin");

            }
            else
            {
                return View();
            }
        }

        public ActionResult FuncSignUp(sign e)
        {
            int valid = signUp.FuncSignUp1(e);
            if (valid == 1)
            {
                return View(1);
            }
            else if (valid == 2)
            {
                return View(2);
            }
            else if (valid == 4)
            {
                return View(4);
            }
            else
            {
                // Results 1, 2 and 4 are passed to the view unchanged; any other value is shown as
                // 3.
                return View(3);
            }

        }
        public ActionResult logout()
        {
            Session["Id"] = null;
            return RedirectToAction("Index", "Home");
        }

        public ActionResult validuser(string email, string passward)
        {
            if (ModelState.IsValid)
            {
                int valid = signUp.validuser1(email, passward);
                // The repository result both picks the branch and is the value stored in session.
                // A result of 1 goes to the admin menu, 0 shows the login form again, and any
                // other value is kept as the session id for the products page.
                if (valid == 1)
                {
                    Session["Id"] = valid;
                    return RedirectToAction("ManageMenu", "Admin");
                }
                else if (valid == 0)
                {
                    return View();
                }
                else
                {
                    Session["Id"] = valid;
                    return RedirectToAction("Products", "Home");
                }
            }
            return View();
        }
        public JsonResult CheckUserName(string email)
        {
            bool result = db.signs.Any(x => x.email == email);
            if (result)
            {

                // True means the email is already taken. AllowGet lets this check answer GET
                // requests, which MVC otherwise refuses for JSON results.
                return Json(true, JsonRequestBehavior.AllowGet);
            }
            else
            {
                return Json(false, JsonRequestBehavior.AllowGet);
            }
        }
    }
}
