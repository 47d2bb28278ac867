/*
 * Stores what customers send in and runs the cart-to-order flow on one database context held for
 * the repository's lifetime. Contact messages, complaints and memberships are added with a status
 * code as the result, and membership also rejects a repeated name. orderlist1 copies a menu item
 * into TempOrders under the user's email, cencel1 empties that cart, and conform1 moves the cart
 * into a single Orders row inside a transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
namespace foodOrder.Models
{
    public class HomeRepository:IhomeRepository
    {
        //https://stackoverflow.com/questions/647450/crud-methods-on-entity-framework-4
        //https://stackoverflow.com/questions/27809944/ef-update-a-record-but-not-save-immediately, https://www.youdevise.com/posts/2018-01-31-remove-duplication-in-entityframework-queries/
        ////https://stackoverflow.com/questions/14262598/reliably-detecting-duplicates-in-ef
        MyDatabaseEntities2 ed = new MyDatabaseEntities2();//Access my entity
       /// <summary>
       /// Returns 1 when the message is saved and 0 on any exception, including a failed
       /// SaveChanges.
       /// </summary>
       public int message1(Contact c)//https://stackoverflow.com/questions/20113548/check-if-any-record-exists-in-the-database-linq-query (to detect duplicate) https://stackoverflow.com/questions/44897099/chain-multiple-includes-in-entity-framework-linq-query
       {
           try
           {
               ed.Contacts.Add(c);//Add new message
               ed.SaveChanges();//Save changes to Contact entity
               return 1;
           }
           catch (Exception f)//Error catched
           {
               return 0;
           }
       }//End
       public int comp1(Complaint c)
       {
           try
           {
               ed.Complaints.Add(c);//Add new complaint
               ed.SaveChanges();//Save changes to the entity
               return 1;
           }
           catch (Exception f)//error catched
           {
               return 0;
           }
       }//End
    /// <summary>
    /// Returns 2 when a membership with the same name already exists, 1 after adding it, and 0 on
    /// any exception.
    /// </summary>
    public int Membr1(Memership m)
    {
        try
        {
            if (ed.Memerships.Any(x => x.name == m.name))//https://stackoverflow.com/questions/20113548/check-if-any-record-exists-in-the-database-linq-query (to detect duplicate)
            {
                return 2;
            }
            else
            {
                ed.Memerships.Add(m);
                ed.SaveChanges();
                return 1;
            }
        }
        catch (Exception f)//Error
        {
            return 0;
        }
    }//End

       public int Subscribefun1(subscribe s)
       {
           // Returns 1 without saving when all three fields are null, and 0 after saving. These
           // codes run opposite to the other methods here, and a failing SaveChanges is not
           // caught.
           if (s.subscribe1 == null && s.question == null && s.suggestion == null)//All fields are empty in "subscribe" form
           {
               return 1;
           }
           ed.subscribes.Add(s);//Add new info to subscribe entity
           ed.SaveChanges();//Update changes to database
           return 0;
       }
       public void orderlist1(int id, int userId)//Persist items to table
       {                                   //https://stackoverflow.com/questions/3479582/select-lambda-linq-for-order-by-descending
           TempOrder t = new TempOrder();//TempTable to store orders till user confirms to 
           var f = ed.signs.First(x => x.Id == userId);//Store a user email
           var n = ed.Menus.First(x => x.Id == id);//Store a menu item
          t.email = f.email; //Add user email into table
          t.order = n.item;//Add a menu to the table
          // int.Parse throws FormatException when the menu price is not a whole number, such as
          // "4.50". Nothing here catches it, so no row is added and the exception reaches the
          // caller, as it also does when First finds no user or menu item.
          t.price = int.Parse(n.price);//Add a price to the table
           ed.TempOrders.Add(t);//Add item to the table
           ed.SaveChanges();//Update changes to the database
       }//End
        //https://stackoverflow.com/questions/16033848/lambda-expression-to-remove-multiple-records-in-entity-framework
        public void cencel1(int userId)//Remove Order
        {

            try
            {
                var s = ed.signs.First(x => x.Id == userId);//Store a user
                // Each row is found, removed and saved one at a time until none remain for this
                // email. An unknown userId makes First throw, which the empty catch ignores.
                while (ed.TempOrders.Any(x => x.email == s.email))//Loop until user does not have order in temp table
                {
                    var cOrder = ed.TempOrders.First(x => x.email == s.email);//Store to remove
                    ed.TempOrders.Remove(cOrder);//Remove from temp table
                    ed.SaveChanges();//Update changes
                }
            }catch(Exception e)
            {
            }
        }//End
        public void conform1(int userId)//Confirm Order
        {
            string s = "";//items list
            int t = 0;
            // Every SaveChanges below runs inside this transaction, so the cart removals and the
            // new order row commit together or roll back together.
            var tr = ed.Database.BeginTransaction();//Nothing leaves the cart unless the order is stored
            try
            {
                var e = ed.signs.First(x => x.Id == userId);//store a user
                while (ed.TempOrders.Any(x => x.email == e.email))//Loop until no items in the table for user
                {
                    var o = ed.TempOrders.First(x => x.email == e.email);//Store the order item
                    // Each item is prefixed with a comma. For example, items "Pizza" at 5 and
                    // "Tea" at 2 give ",Pizza,Tea" and t = 7, which is stored as "7".
                    s = s + "," + o.order;//add item to the string
                    t = t + o.price;//add to the total
                    ed.TempOrders.Remove(o);//Remove table from the order
                    ed.SaveChanges();//Update changes
                }
                //Once we remove entire table add items to the Order Table
                Order k = new Order();//Add new order
               k.email = e.email;//added store email
               k.order1 = s;//add all items
               k.price = "" + t;//add total price
                // An empty cart still adds an order with an empty item string and price "0".
                ed.Orders.Add(k);//Save to orders
                ed.SaveChanges();//Save to db
                tr.Commit();
            }
            catch (Exception e)
            {
                // Rollback undoes the removals already saved, so the cart rows stay in TempOrders,
                // and the caller gets no sign of the failure.
                tr.Rollback();//Keep the cart
            }
        }
        //https://stackoverflow.com/questions/30916382/how-do-i-update-the-entire-entity-in-database-using-ef-6
        //https://stackoverflow.com/questions/15314909/how-to-update-by-each-property-of-the-entity-in-net-ef/15315288#15315288
        //https://stackoverflow.com/questions/27809944/ef-update-a-record-but-not-save-immediately
    }//End line
}
