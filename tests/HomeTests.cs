/*
 * Checks the public Home pages with clients that are not signed in. Every page must answer 200 and
 * carry the layout's admin link, and the contact, complaint, membership and subscribe forms must
 * store rows or report problems. Stored data is read back through Site.Sql, where sqlite3
 * separates columns with "|".
 */
using Xunit;

namespace foodOrder.Tests
{
    [Collection("site")]
    public class HomeTests
    {
        private readonly Site site;

        public HomeTests(Site site)
        {
            this.site = site;
        }

        [Fact]
        public void PagesRenderThroughTheLayout()
        {
            var b = site.Client();
            // Each page is taken to render through the shared layout when it contains the admin
            // link.
            foreach (var path in new[] { "/", "/Home/Index", "/Home/About", "/Home/Contact", "/Home/Complaints", "/Home/Membership", "/Home/invaliduser" })
            {
                var page = b.Get(path);
                Assert.Equal(200, page.Status);
                Assert.Contains("href=\"/Admin/ManageMenu\"", page.Text);
            }
            Assert.Contains("foodOrder takes your food orders", b.Get("/Home/About").Text);
            // The dating action answers with a redirect to the home page rather than a page of its
            // own.
            Assert.Equal("/", b.Get("/Home/dating?date=2026-12-11").Location);
        }

        [Fact]
        public void ContactMessageIsStored()
        {
            Assert.Equal("/", site.Client().Post("/Home/message", "name", "Ann", "email", "ann@mail.com", "message", "Hello").Location);
            // Equal is used here because no other test posts a contact message, so the table holds
            // only this row.
            Assert.Equal("Ann|ann@mail.com|Hello", site.Sql("select name, email, message from Contacts"));
        }

        [Fact]
        public void ComplaintIsStored()
        {
            Assert.Equal("/", site.Client().Post("/Home/comp", "name", "Ann", "email", "ann@mail.com", "complaint1", "Cold soup").Location);
            // Contains is used because other tests in the collection also post complaints.
            Assert.Contains("Cold soup", site.Sql("select complaint1 from Complaints"));
        }

        [Fact]
        public void MembershipIsGivenOncePerName()
        {
            var b = site.Client();
            Assert.Equal("/", b.Post("/Home/Membr", "name", "Carl").Location);
            // A second membership under the same name is answered with a page instead of the
            // redirect.
            Assert.Contains("already a member", b.Post("/Home/Membr", "name", "Carl").Text);
        }

        [Fact]
        public void SubscribeStoresWhatIsGivenAndNothingWhenEmpty()
        {
            var b = site.Client();
            // With all three fields empty, nothing is stored and a message is shown. One filled
            // field is enough to store a row.
            Assert.Contains("Nothing was given", b.Post("/Home/Subscribefun", "subscribe1", "", "question", "", "suggestion", "").Text);
            Assert.Equal("", site.Sql("select * from subscribes"));
            Assert.Equal("/", b.Post("/Home/Subscribefun", "subscribe1", "", "question", "Open on Sunday?", "suggestion", "").Location);
            Assert.Equal("Open on Sunday?", site.Sql("select question from subscribes"));
        }
    }
}
