/*
 * Serves the customer pages of a food-ordering site: menus and categories, search, contact,
 * complaints, membership, subscription and the signed-in user's pending order. Writes go through
 * the injected IhomeRepository, whose int results are status codes that each action turns into a
 * redirect or a view. Reads query a MyDatabaseEntities2 context the controller creates itself. The
 * signed-in user is the sign row whose Id is in Session["Id"]; that user's pending order is every
 * TempOrders row with the same email, and its payment is the sum of their prices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using foodOrder.Models;

namespace foodOrder.Controllers
{
    public class HomeController : Controller
    {
        
        /// <summary>
        /// Handles the writes; each action reads its int result as a status code.
        /// </summary>
        private IhomeRepository homeRepository;
        /// <summary>
        /// Used only for reads in this controller; MVC builds a new controller for every request,
        /// so each request gets a fresh context.
        /// </summary>
        MyDatabaseEntities2 ed = new MyDatabaseEntities2();
        /// <summary>
        /// There is no parameterless constructor, so MVC can build this controller only through a
        /// dependency resolver that supplies IhomeRepository.
        /// </summary>
        public HomeController(IhomeRepository homeRepository)
        {
            this.homeRepository = homeRepository;
        }
        public ActionResult Index()
        {
            return View();
        }

        public ActionResult About()
        {
            return View();
        }

        public ActionResult Contact()
        {
            return View();
        }
        public ActionResult Search(String search) {
            try
            {
                // ToList runs both LIKE queries here, inside the try, so a database error leads to
                // MenuCatagories instead of failing while the view renders.
                ViewBag.Items = ed.Menus.Where(x => x.item.Contains(search)).ToList();
                ViewBag.Cat = ed.Catagouries.Where(x => x.name.Contains(search)).ToList();
                
                return View();
            }
            catch (Exception)
            {
                return RedirectToAction("MenuCatagories");
            }
        
        }
        public  ActionResult message(Contact c)
        {
            // A result of 1 redirects to Index; any other result shows the message view again.
            int i= homeRepository.message1(c);
            if (i == 1)
            {
                return RedirectToAction("Index");
            }
            return View();
        }
        public ActionResult Complaints()
        {
            return View();
        }
        public ActionResult comp(Complaint c) {
            int i = homeRepository.comp1(c);
            if (i == 1)
            {
                return RedirectToAction("Index");
            }
            return View();
        }
        public ActionResult Products()
        {
            if (Session["Id"] == null )
            {
                return View("invaliduser");
            }
            if (Session["id"] != null)
            {
                try
                {
                    // The cast needs a boxed int in the session; anything else throws and falls
                    // into the catch.
                    int d = (int)Session["Id"];
                    // First throws when no sign row has this Id, so a stale session still shows
                    // the menu, only without the name and order panel.
                    var s = ed.signs.First(x => x.Id == d);
                    ViewBag.Name = s;
                    // Orders are matched by email, not by user Id; two rows priced 120 and 80 give
                    // a payment of 200.
                    var Orders = ed.TempOrders.Where(x => x.email == s.email).ToList();
                    int p = 0;
                    foreach (var o in Orders)
                    {
                        p += o.price;
                    }

                    ViewBag.orders = Orders;
                    ViewBag.payment = p;

                    return View(ed.Menus.ToList());
                }
                catch (Exception)
                {
                  return View(ed.Menus.ToList());
                }

            }
            else
            {
               return View("invaliduser");
            }
            
        }
        /// <summary>
        /// Bills the pending order: the payment is the sum of its prices, members get a 25%
        /// discount, and the total is the payment minus the discount.
        /// </summary>
        public ActionResult showOrder()
        {

            if (Session["id"] != null)
            {
                try
                {
                    int d = (int)Session["Id"];

                    var s = ed.signs.First(x => x.Id == d);
                    ViewBag.Name = s;

                    var Orders = ed.TempOrders.Where(x => x.email == s.email).ToList();

                    int p = 0;
                    int discount = 0;
                    int totalammount = 0;
                    foreach (var o in Orders)
                    {
                        p += o.price;
                    }

                    ViewBag.orders = Orders;
                    ViewBag.payment = p;

                    // Membership is matched on name alone, so every user with a member's name gets
                    // the discount.
                    bool ans = ed.Memerships.Any(x => x.name == s.name);
                    if (ans)
                    {
                        // The cast truncates: for p = 250, 0.25 × 250 = 62.5 gives a discount of
                        // 62 and a total of 188.
                        discount = (int)(.25 * p);

                    }
                    totalammount = p - discount;

                    ViewBag.discount = discount;
                    ViewBag.totalammount = totalammount;
                    return View();
                }
                catch (Exception)
                {
                    return View();
                }
            }
            else {
                // Signed-out users are sent to Index rather than to the invaliduser page.
                return RedirectToAction("Index");
            }
        }
        public ActionResult invaliduser()
        {
            return View();
        }
        /// <summary>
        /// DateTime cannot be null, so a request without a parseable date makes MVC throw before
        /// this runs; "d" is the current culture's short date pattern, so the stored text depends
        /// on the server culture.
        /// </summary>
        public ActionResult dating(DateTime date) {
            string d = date.ToString("d");
            TempData["date"] = d;//Kept for Index after the redirect
            return RedirectToAction("Index");
        }
        public  ActionResult Membership()
        {
            return View();
        }
        /// <summary>
        /// Code 1 redirects to Index; code 2 renders the view with the int 2 as its model, and any
        /// other code renders it with 0.
        /// </summary>
        public ActionResult Membr(Memership m)
        {
            int M = homeRepository.Membr1(m);
            if (M == 1)
            {
                return RedirectToAction("Index");
            }
            else if (M == 2)
            {
                return View(2);
            }
            return View(0);
        }
        public ActionResult Subscribefun(subscribe s)
        {
            // Here the codes run the other way: 1 shows the Subscribefun view and anything else
            // returns to Index.
            int i=homeRepository.Subscribefun1(s);
            if (i == 1)
            {
                return View();
            }
            return RedirectToAction("Index");
        }
      
        public ActionResult MenuCatagories()
        {
           return View(ed.Catagouries.ToList());
        }
        public ActionResult showcategory(int id) {

            // Menu items reference their category by name, not by Id; First throws on an unknown
            // id, and nothing here catches it.
            var c = ed.Catagouries.First(x => x.Id == id);
            return View(ed.Menus.Where(x => x.catagory == c.name).ToList());
        }
           /// <summary>
           /// Passes menu item id and the session user to orderlist1, then returns the user's whole
           /// pending order as an HTML fragment inside a JSON string. Json without AllowGet answers
           /// only POST requests.
           /// </summary>
           public JsonResult orderList(int id)
        {
            string mystring = "";
            if (Session["id"] == null)//Nobody signed in
            {
                return Json(mystring);
            }
            int a = (int)Session["id"];
            // Runs before the TempOrders read, so whatever it stores shows in the returned list.
            homeRepository.orderlist1(id,a);

            try
            {
                int d = (int)Session["Id"];
                var s = ed.signs.First(x => x.Id == d);
                ViewBag.Name = s;

                var Orders = ed.TempOrders.Where(x => x.email == s.email).ToList();
                int p = 0;
                foreach (var o in Orders)
                {
                    p += o.price;
                }

                // The fragment is a heading, a table with one row per TempOrder showing its order
                // text and price, the total p, and a button that links to showOrder.
                mystring = mystring + "<h1 style=\"font-family:'Lucida Calligraphy'; font-size:30px; color:#336600; padding:10px;\">Your Order List</h1>";
                mystring = mystring + "<hr /><table border=\"1\" style=\" border-width: 20px; font-family: 'Lucida Calligraphy'; border-color: black; color: #ffffff \" >";
                foreach (var o in Orders)
                {


                    mystring = mystring+" <tr><td style=\"padding:17px\">"+ o.order +"</td><td style=\"padding:17px; color:black\">"+ o.price +"</td><td style=\"padding-left:30px\">"+o.price+"</td></tr>";
                }

                mystring = mystring + "</table><hr/>";
                mystring = mystring + "<p style=\" color:white; margin-left:35px\">Total Ammount  <font color=\"black\">--------------------------------</font>" + p + "</p><hr/>";
                mystring = mystring + "<center><a href=\"/Home/showOrder\"><input type=\"submit\" style=\"background-color:#336600;  padding:18px; color:white\" value=\"Conform Order!\" /></a></center><br /><br />";
                return Json(mystring);
            }
            catch (Exception )
            {
                // A failure returns the empty string, the same answer a signed-out user gets.
                return Json(mystring);
            }
        }
        public  ActionResult cencel() {
            if (Session["Id"] == null)
            {
                return View("invaliduser");
            }
            int a = (int)Session["Id"];
            // Afterwards the user is sent to Products, which shows the menu and the pending order
            // again.
            homeRepository.cencel1(a );
            return RedirectToAction("Products");
        }
        public ActionResult conform() {
            if (Session["Id"] == null)
            {
                return View("invaliduser");
            }
            int a = (int)Session["Id"];
            // Afterwards the user is sent to Index.
            homeRepository.conform1(a);
                
            return RedirectToAction("Index");
        }
    }
}
