/*
 * Serves the admin menu page that login and password change redirect to.
 */
using System.Web;
using System.Web.Mvc;

namespace foodOrder.Controllers
{
    public class AdminController : Controller
    {
      
        public ActionResult ManageMenu()
        {

            return View();
        }
      

    }
}
