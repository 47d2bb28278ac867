/*
 * Covers browsing and ordering as a customer: categories list their items, search matches parts of
 * names whatever their case, and a basket is built, cancelled and confirmed. It also checks that
 * members get a discount and that visitors who are not signed in are kept out. The basket stays
 * with the signed-in browser across requests until it is cancelled or confirmed into the Orders
 * table.
 */
using Xunit;

namespace foodOrder.Tests
{
    [Collection("site")]
    public class OrderTests
    {
        private readonly Site site;

        public OrderTests(Site site)
        {
            this.site = site;
        }

        [Fact]
        public void CategoriesListTheirItems()
        {
            site.AddItem("Tomato soup", "Soup", "6");
            // Only one Catagouries row exists per name, so this yields a single Id even when other
            // tests add soups too.
            var id = site.Sql("select Id from Catagouries where name = 'Soup'");
            Assert.Contains("<a href=\"/Home/showcategory/" + id + "\">Soup</a>", site.Client().Get("/Home/MenuCatagories").Text);
            Assert.Contains("<td>Tomato soup</td><td>6</td>", site.Client().Get("/Home/showcategory/" + id).Text);
        }

        [Fact]
        public void SearchFindsItemsAndCategoriesByPartOfTheirName()
        {
            site.AddItem("Lemon cake", "Cakes", "4");
            // The term is part of a name and in the wrong case, so the search must ignore case and
            // match inside names.
            var page = site.Client().Get("/Home/Search?search=CAK").Text;
            Assert.Contains("Lemon cake (Cakes) 4", page);
            Assert.Contains(">Cakes</a>", page);
        }

        [Fact]
        public void OrderIsListedCancelledAndConfirmed()
        {
            var b = site.Customer("fay");
            var onion = site.AddItem("Onion soup", "Soup", "7");
            var salad = site.AddItem("Green salad", "Salads", "5");
            Assert.Contains("Onion soup", b.Post("/Home/orderList/" + onion).Text);
            var list = b.Post("/Home/orderList/" + salad).Text;
            Assert.Contains("Green salad", list);
            Assert.Contains("--------------------------------\\u003c/font\\u003e12", list);
            Assert.Contains("<p>Total: 12 ", b.Get("/Home/Products").Text);
            Assert.Contains("<p>To pay: 12</p>", b.Get("/Home/showOrder").Text);
            // cencel empties the basket and redirects to Products, which the zero total on the
            // next line confirms.
            Assert.Equal("/Home/Products", b.Get("/Home/cencel").Location);
            Assert.Contains("<p>Total: 0</p>", b.Get("/Home/showOrder").Text);
            b.Post("/Home/orderList/" + onion);
            b.Post("/Home/orderList/" + salad);
            // With the table renamed, storing the order fails. The test then expects the basket to
            // keep its total of 12, so a failed confirm must not clear it.
            site.Sql("alter table Orders rename to Orders0");//The order can't be stored
            b.Get("/Home/conform");
            site.Sql("alter table Orders0 rename to Orders");
            Assert.Contains("<p>To pay: 12</p>", b.Get("/Home/showOrder").Text);
            // This time confirm succeeds: it redirects home, empties the basket and writes the
            // comma-led item list with its price of 12.
            Assert.Equal("/", b.Get("/Home/conform").Location);
            Assert.Contains("<p>Total: 0</p>", b.Get("/Home/showOrder").Text);
            Assert.Equal(",Onion soup,Green salad|12", site.Sql("select order1, price from Orders where email = 'fay@mail.com'"));
        }

        [Fact]
        public void MembersGetAQuarterOff()
        {
            var b = site.Customer("gus");
            b.Post("/Home/orderList/" + site.AddItem("Pea soup", "Soup", "9"));
            // Membership granted in the middle of an order counts at the next showOrder. A quarter
            // of 9 is 2.25, shown as 2, which leaves 9 - 2 = 7 to pay.
            Assert.Contains("<p>Member discount: 0</p>", b.Get("/Home/showOrder").Text);
            b.Post("/Home/Membr", "name", "gus");
            var page = b.Get("/Home/showOrder").Text;
            Assert.Contains("<p>Member discount: 2</p>", page);
            Assert.Contains("<p>To pay: 7</p>", page);
        }

        [Fact]
        public void OrderingNeedsASignedInUser()
        {
            // Products still renders for a visitor who is not signed in, with a prompt, while
            // showOrder redirects home.
            Assert.Contains("sign up or log in", site.Client().Get("/Home/Products").Text);
            Assert.Equal("/", site.Client().Get("/Home/showOrder").Location);
        }
    }
}
