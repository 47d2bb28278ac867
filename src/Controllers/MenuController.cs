/*
 * Serves the admin pages for managing menu items, category pictures, orders and complaints. Every
 * action first passes through OnActionExecuting, which sends anyone whose session Id is not 1 to
 * the Home invaliduser page. Listing actions read straight from the controller's own database
 * context. Adding, deleting and saving edits go through the injected IMenuDepository, whose 1-or-0
 * result picks the redirect. Uploading pictures takes two requests: chooseimage stores the
 * category id in the session, then menupic reads it back and saves the files.
 */
using foodOrder.Models;
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace foodOrder.Controllers
{
    public class MenuController : Controller
    {
        /// <summary>
        /// Handles menu add, delete and edit; a result of 1 means success and anything else means
        /// failure.
        /// </summary>
        private IMenuDepository menuDepository;
        MyDatabaseEntities2 ed = new MyDatabaseEntities2();//Access the database Entity!!
         public MenuController(IMenuDepository menuDepository)
         {
             this.menuDepository = menuDepository;
         }
        protected override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            // A missing or non-integer session Id becomes null through the as-cast, which also
            // fails the check, so logged-out visitors are redirected too. Setting Result stops the
            // requested action from running.
            if ((Session["Id"] as int?) != 1)//Only the admin (Id 1) manages the menu
            {
                filterContext.Result = RedirectToAction("invaliduser", "Home");
            }
        }//End
       
       //https://www.sitepoint.com/sorting-data-aspnet-mvc-part-3-sorting-grids/,https://www.aspsnippets.com/Articles/ASPNet-MVC-Sort-Order-by-Descending-and-Ascending-on-a-HTML-Table.aspx
        public ActionResult Allorders()
        {
            return View(ed.Orders.ToList());//Get all user orders
        }//End
        public ActionResult Allcomplaints()
        {
            return View(ed.Complaints.ToList());//Get all users complaints
        }//End
        public ActionResult Addimage()
        {
            return View(ed.Catagouries.ToList());//Get all menu categories //https://www.c-sharpcorner.com/uploadfile/raj1979/uploading-and-displaying-image-in-mvc/
        }//End
        public ActionResult chooseimage(int id)
        {
            // menupic reads this value back, and it stays set for later uploads in the same
            // session.
            Session["catId"] = id;//Store category id to upload image
            return View();
        }//End
        public ActionResult menupic()
        {
            if (Session["catId"] == null)//No category chosen
            {
                return RedirectToAction("Addimage");
            }
            int catId = (int)Session["catId"];
            try
            {
                // First throws when no category has this id, and the catch below turns that into a
                // plain redirect.
                var k = ed.Catagouries.First(x => x.Id == catId);//Store one of category to upload image
                for (int i = 0; i < Request.Files.Count; ++i)//Add new pictures for categories 
                {
                    var f = Request.Files[i];//Upload picture
                    // Files are named from the category id and the upload position. For example,
                    // category 7's second file becomes ~/Files/7_1.jpg, so a new upload overwrites
                    // the earlier picture in that slot.
                    f.SaveAs(Server.MapPath("~/Files/" + catId + "_" + i + ".jpg"));//Save picture into specific path
                    if (i == 0)//Set picture 1 for specific category
                    {
                        k.image = catId + "_" + i + ".jpg";
                    }
                    else if (i == 1)//Set picture 2 for specific category
                    {
                        k.image1 = catId + "_" + i + ".jpg";
                    }
                    else if (i == 2)//Set picture 3 for specific category
                    {
                        k.image2 = catId + "_" + i + ".jpg";
                    }
                    else if (i == 3)//Set picture 4 for specific category
                    {
                        k.image3 = catId + "_" + i + ".jpg";
                        // The loop stops after the fourth file because the category has only four
                        // picture columns, so later files are never saved.
                        break;
                    }
                }
                // Marks every column of the category as changed, so all four image fields are
                // written, including those left as they were.
                ed.Entry(k).State = System.Data.Entity.EntityState.Modified;//In case picture for specific category is already there
                ed.SaveChanges();//Save to my database entity
                return RedirectToAction("Addimage");//Refresh the page
            }
            catch (Exception f)//If you picture size is too large
            {
              
                // Any failure, such as a missing category or a failed file save, returns to the
                // category list without a message, and files already saved stay on disk.
                return RedirectToAction("Addimage");//Refresh the page
            }
        }//End
        public ActionResult Edit()
        {
            return View();//view edit page
        }//End
        public ActionResult Delete()
        {
            return View(ed.Menus.ToList());//view all menu items for admin to delete
        }//End
        public ActionResult Update()
        {
            return View(ed.Menus.ToList());//view all menu items for admin to edit
        }//End
        public ActionResult Add()
        {
            return View();//view add page
        }//End
        public ActionResult Show()
        {
            return View(ed.Menus.ToList());//view all menu items for admin 
        }//End
        public ActionResult deleteItem(Menu e)//Delete menu items
        {
            // The repository returns 1 after removing the item, and its category when it was the
            // last item in it, and returns 0 otherwise.
            int y = menuDepository.deleteItem1(e);
            if (y == 1)//If delete was successful
            {
                
                return RedirectToAction("Edit", "Menu");//redirect to edit page
            }
            else
            {
                
               return RedirectToAction("Delete", "Menu");//redirect to Delete page
            }
        }//End
        public ActionResult additem(Menu e)//Add menu items
        {
            int y = menuDepository.additem1(e);
            if (y == 1)//In case add item was successful
            {
                
                return RedirectToAction("Edit", "Menu");//redirect to edit page!
            }
            else
            {
                
                return RedirectToAction("notadd");//redirect to not item page!
            }
        }//End
        public ActionResult notadd()
        {
            return View();//not add item view!
        }//End  
        public ActionResult editItem(Menu e)//In case of editing menu item 
        {
            // First throws when no menu row matches the posted Id; only Id from the bound Menu is
            // used here.
            Menu m = ed.Menus.First(it => it.Id == e.Id);//Store items to edit
            return View(m);//View item page
        }//End
        public ActionResult editItemMenu(Menu e)//Persist edit menu item
        {
             // The posted Menu overwrites the stored row with the same Id, and 0 means the save
             // failed.
             int y = menuDepository.editItemMenu1(e);
            if (y == 1)
            {
                
                return RedirectToAction("Edit", "Menu");
            }
            else
            {
                
                return RedirectToAction("notadd");//Unable to edit item navigate to not add item
            }//End
        //https://www.w3schools.com/tags/att_button_type.asp
        }
    }
}
