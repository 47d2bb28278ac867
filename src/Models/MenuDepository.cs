/*
 * Changes menu items and keeps the category table in step with them, on its own database context.
 * Each method returns 1 on success and 0 when any exception is caught. There is one category row
 * for each category name used by a menu item: adding the first item with a name creates it, and
 * deleting the last removes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
//https://stackoverflow.com/questions/20551722/working-with-multiple-entities-in-entitymvc
//https://stackoverflow.com/questions/7351964/entity-framework-delete-multiple-records
//https://stackoverflow.com/questions/17829999/how-do-i-do-multiple-select-in-linq
namespace foodOrder.Models
{
    public class MenuDepository:IMenuDepository
    {
        //https://www.c-sharpcorner.com/uploadfile/e5c05b/how-to-apply-edit-option-in-mvc-using-C-Sharp/
        MyDatabaseEntities2 ed = new MyDatabaseEntities2();//Access database entity!

       public int deleteItem1(Menu e)
        {
           try
            {
                // Only e.Id picks the row to delete, but the category check below uses e.catagory
                // from the posted object, not from the deleted row.
                var m = ed.Menus.First(it => it.Id == e.Id);//Store menu id that needs deletion
                ed.Menus.Remove(m);//Once store remove it from the Menu entity
                ed.SaveChanges();//Update changes!
                //Since we have two categories one for text and second category for image we need to remove items from both
                if (ed.Menus.Any(x => x.catagory == e.catagory))//Check item category is empty or not at the menu entity side
                {//If not empty
                    
                }
                else
                {//In case it is empty
                    // First throws when no category has this name, and the catch then returns 0
                    // even though the menu removal was already saved.
                    var c = ed.Catagouries.First(x => x.name == e.catagory);//Store category item
                    ed.Catagouries.Remove(c);//Since menu part is empty, we need to remove category item
                    ed.SaveChanges();//Update
                }
                return 1;
            }
            catch(Exception w)
            {
                return 0;
            }
        }//End deletemenu item
       
       public int additem1(Menu e)
       { 
           try
           {
               ed.Menus.Add(e);//Add new menu item to the entity
               ed.SaveChanges();//Update changes
               //Since we have two categories one for text and second category for image we need to add in both
               Catagoury c = new Catagoury();//Add new category
               if (ed.Catagouries.Any(x => x.name == e.catagory))//check categories options
               {
                   
               }
               else
               {//If yes we can add it
                   c.name = e.catagory;//Add name
                   // A new category starts with picture 1.jpg until menupic in the admin
                   // controller replaces it.
                   c.image = "1.jpg";//In general always add picture-"1.jpg" to the image category
                   ed.Catagouries.Add(c);//Add newly defined category
                   ed.SaveChanges();//Update changes
               }
               return 1;
           }
           catch(Exception w)
           {
               return 0;
           }
        }//End
       public int editItemMenu1(Menu e)
        {
            //https://stackoverflow.com/questions/30916382/how-do-i-update-the-entire-entity-in-database-using-ef-6
            try
            {
                // Attaching the posted Menu as Modified writes every column from it, so fields
                // left null in the form become null in the row. An Id that matches no row makes
                // SaveChanges throw, which returns 0.
                ed.Entry(e).State = System.Data.Entity.EntityState.Modified;//Modified the menu item in entity 
                ed.SaveChanges();//Update changes
                return 1;
            }
           catch(Exception w)
            {
                return 0;
            }
        }//End
    }
}
//https://stackoverflow.com/questions/1408372/how-to-remove-item-value-from-a-session-in-c-sharp-asp-net
//https://stackoverflow.com/questions/11591255/edit-one-entity-item-using-an-specific-value-in-a-simple-form-using-the-entity-f
