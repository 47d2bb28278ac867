/*
 * Drives the admin pages of the running site over HTTP. It checks the dashboard links, the add,
 * edit and delete cycle of a menu item, how a category row comes and goes with its items, category
 * picture uploads, and the order and complaint listings. Each test signs in as the admin through
 * the shared Site fixture. It reads results either from the rendered HTML or straight from the
 * database through sqlite3. All tests share one database, so each uses names no other test uses
 * and looks Ids up instead of assuming them.
 */
using System.Net.Http;
using Xunit;

namespace foodOrder.Tests
{
    [Collection("site")]
    public class AdminTests
    {
        /// <summary>
        /// The collection fixture, built once by xUnit and handed to every test class in the "site"
        /// collection.
        /// </summary>
        private readonly Site site;

        public AdminTests(Site site)
        {
            this.site = site;
        }

        [Fact]
        public void DashboardLinksEveryAdminPage()
        {
            var b = site.Customer("admin");
            // The admin links are spread over two pages, so both bodies are joined and searched as
            // one string.
            var page = b.Get("/Admin/ManageMenu").Text + b.Get("/Menu/Edit").Text;
            foreach (var path in new[] { "Edit", "Add", "Update", "Delete", "Show", "Addimage", "Allorders", "Allcomplaints" })
            {
                Assert.Contains("href=\"/Menu/" + path + "\"", page);
            }
            Assert.Contains("href=\"/Account/ChangePassword\"", page);
        }

        [Fact]
        public void ItemIsAddedEditedAndDeleted()
        {
            var b = site.Customer("admin");
            // A client that is not signed in is redirected to the invalid-user page. The next line
            // confirms no row was written, since sqlite3 prints nothing for no match and Sql then
            // returns the empty string.
            Assert.Equal("/Home/invaliduser", site.Client().Post("/Menu/additem", "item", "Fish pie", "catagory", "Pies", "price", "9").Location);
            Assert.Equal("", site.Sql("select Id from Menus where item = 'Fish pie'"));
            Assert.Equal("/Menu/Edit", b.Post("/Menu/additem", "item", "Fish pie", "catagory", "Pies", "price", "9").Location);
            // The Id is read from the database because it depends on what other tests have added
            // before.
            var id = site.Sql("select Id from Menus where item = 'Fish pie'");
            Assert.Contains("<td>Fish pie</td><td>Pies</td><td>9</td>", b.Get("/Menu/Show").Text);
            Assert.Contains("<td>Fish pie</td><td>Pies</td><td>9</td>", site.Customer("hal").Get("/Home/Products").Text);
            Assert.Contains("href=\"/Menu/editItem/" + id + "\"", b.Get("/Menu/Update").Text);
            Assert.Contains("value=\"Fish pie\"", b.Get("/Menu/editItem/" + id).Text);
            // Editing posts the whole item again under the same Id, with the price raised from 9
            // to 10, which the Show page must then reflect.
            Assert.Equal("/Menu/Edit", b.Post("/Menu/editItemMenu", "Id", id, "item", "Fish pie", "catagory", "Pies", "price", "10").Location);
            Assert.Contains("<td>Fish pie</td><td>Pies</td><td>10</td>", b.Get("/Menu/Show").Text);
            Assert.Contains("value=\"" + id + "\"", b.Get("/Menu/Delete").Text);
            // deleteItem also takes the category, which the next test relies on when the last item
            // of a category goes.
            Assert.Equal("/Menu/Edit", b.Post("/Menu/deleteItem", "Id", id, "catagory", "Pies").Location);
            Assert.DoesNotContain("Fish pie", b.Get("/Menu/Show").Text);
        }

        [Fact]
        public void CategoryLivesWhileItHasItemsAndItemsNeedAName()
        {
            var b = site.Customer("admin");
            var first = site.AddItem("Apple tart", "Tarts", "5");
            var second = site.AddItem("Plum tart", "Tarts", "5");
            // Two items in one category make a single Catagouries row. Deleting the first item
            // keeps that row, and deleting the last one removes it.
            Assert.Equal("1", site.Sql("select count(*) from Catagouries where name = 'Tarts'"));
            b.Post("/Menu/deleteItem", "Id", first, "catagory", "Tarts");
            Assert.Equal("1", site.Sql("select count(*) from Catagouries where name = 'Tarts'"));
            b.Post("/Menu/deleteItem", "Id", second, "catagory", "Tarts");
            Assert.Equal("0", site.Sql("select count(*) from Catagouries where name = 'Tarts'"));
            // An empty item name is refused with a redirect to notadd instead of Edit.
            Assert.Equal("/Menu/notadd", b.Post("/Menu/additem", "item", "", "catagory", "Tarts", "price", "5").Location);
        }

        [Fact]
        public void CategoryPicturesAreSavedAndShown()
        {
            var b = site.Customer("admin");
            site.AddItem("Ice cream", "Ices", "3");
            var id = site.Sql("select Id from Catagouries where name = 'Ices'");
            Assert.Contains("href=\"/Menu/chooseimage/" + id + "\"", b.Get("/Menu/Addimage").Text);
            // The upload form below carries no category Id, yet the saved file is named after it,
            // so this visit must come first on the same browser.
            b.Get("/Menu/chooseimage/" + id);
            var form = new MultipartFormDataContent();
            form.Add(new ByteArrayContent(new byte[] { 1 }), "f0", "a.jpg");
            form.Add(new ByteArrayContent(new byte[] { 2 }), "f1", "b.jpg");
            Assert.Equal("/Menu/Addimage", b.Send("/Menu/menupic", form).Location);
            // Uploaded pictures are served under /Files, named by the category Id and a number.
            Assert.Equal(200, b.Get("/Files/" + id + "_1.jpg").Status);
            Assert.Contains("src=\"/Files/" + id + "_1.jpg\"", site.Client().Get("/Home/MenuCatagories").Text);
        }

        [Fact]
        public void OrdersAndComplaintsAreListed()
        {
            var c = site.Customer("ida");
            // The customer orders the item and confirms, so the admin's lists below have a row to
            // show.
            c.Post("/Home/orderList/" + site.AddItem("Bean stew", "Stews", "8"));
            c.Get("/Home/conform");
            c.Post("/Home/comp", "name", "ida", "email", "ida@mail.com", "complaint1", "Too salty");
            var b = site.Customer("admin");
            // The ordered items are stored as one string with a comma before each name, followed
            // by the order's total price.
            Assert.Contains("<td>ida@mail.com</td><td>,Bean stew</td><td>8</td>", b.Get("/Menu/Allorders").Text);
            Assert.Contains("<td>Too salty</td>", b.Get("/Menu/Allcomplaints").Text);
        }
    }
}
