/*
 * End-to-end checks of the account pages against one shared site. Each test drives HTTP requests
 * through a client from Site, asserts on page text or on the redirect Location, and reads the
 * database directly with site.Sql. All tests share the database, so each uses its own emails, and
 * AdminChangesPassword puts the admin password back at the end.
 */
using System.Net.Http;
using Xunit;

namespace foodOrder.Tests
{
    /// <summary>
    /// xUnit runs the tests of one collection one after another and passes each class the same Site
    /// instance through this constructor.
    /// </summary>
    [Collection("site")]
    public class AccountTests
    {
        private readonly Site site;

        public AccountTests(Site site)
        {
            this.site = site;
        }

        [Fact]
        public void SignUpLogInAndOut()
        {
            var b = site.Client();
            Assert.Contains("You are signed up", b.Post("/Account/FuncSignUp", "name", "Dora", "email", "dora@mail.com", "password", "pw", "password1", "pw").Text);
            // The stored value differs from the plain text, which shows sign-up hashed it.
            Assert.NotEqual("pw", site.Sql("select password from signs where email = 'dora@mail.com'"));
            // A good login shows up as a redirect to Products.
            Assert.Equal("/Home/Products", b.Post("/Account/validuser", "email", "dora@mail.com", "passward", "pw").Location);
            Assert.Equal("/", b.Get("/Account/logout").Location);
            // After logout, Products shows the invaliduser page.
            Assert.Contains("sign up or log in", b.Get("/Home/Products").Text);
            // The admin account already exists with password pw and is redirected to the admin
            // menu page.
            Assert.Equal("/Admin/ManageMenu", b.Post("/Account/validuser", "email", "admin@mail.com", "passward", "pw").Location);
        }

        [Fact]
        public void SignUpAndLogInRefuseWhatIsWrong()
        {
            var b = site.Client();
            // These three posts cover the taken-email, password-mismatch and failed-save branches
            // of sign-up.
            Assert.Contains("This email is taken", b.Post("/Account/FuncSignUp", "name", "X", "email", "admin@mail.com", "password", "a", "password1", "a").Text);
            Assert.Contains("The passwords differ", b.Post("/Account/FuncSignUp", "name", "X", "email", "x@mail.com", "password", "a", "password1", "b").Text);
            Assert.Contains("Sign-up failed", b.Post("/Account/FuncSignUp", "name", "", "email", "x@mail.com", "password", "a", "password1", "a").Text);
            Assert.Equal("false", b.Get("/Account/CheckUserName?email=x@mail.com").Text);
            Assert.Equal("true", b.Get("/Account/CheckUserName?email=admin@mail.com").Text);
            Assert.Contains("Wrong email or password", b.Post("/Account/validuser", "email", "admin@mail.com", "passward", "bad").Text);
        }

        [Fact]
        public void ProfileAndPictureAreUpdated()
        {
            var b = site.Customer("emil");
            var id = site.Sql("select Id from signs where email = 'emil@mail.com'");
            // The whole row is posted, Id included, because the update writes every column.
            b.Post("/Account/updateProfile", "Id", id, "name", "Emil", "email", "emil@mail.com", "password", "pw", "password1", "pw", "city", "Oslo", "image", "dppp.jpg");
            Assert.Contains("value=\"Oslo\"", b.Get("/Account/userProfile").Text);
            // Emil uploads 3 bytes and finn then uploads 1 byte; emil's profile must still point
            // to a 3-byte file, so one user's upload must not overwrite another's.
            b.Send("/Account/pic", new MultipartFormDataContent { { new ByteArrayContent(new byte[] { 1, 2, 3 }), "photo", "me.jpg" } });
            site.Customer("finn").Send("/Account/pic", new MultipartFormDataContent { { new ByteArrayContent(new byte[] { 4 }), "photo", "me.jpg" } });
            var image = site.Sql("select image from signs where email = 'emil@mail.com'");
            Assert.Contains("src=\"/Files/" + image + "\"", b.Get("/Account/userProfile").Text);
            Assert.Equal(3, b.Get("/Files/" + image).Text.Length);
        }

        [Fact]
        public void AdminChangesPassword()
        {
            var b = site.Customer("admin");
            // Unequal new passwords give "not changed" and leave pw in place.
            Assert.Contains("not changed", b.Post("/Account/ChangePass", "name", "admin", "old", "pw", "new1", "a", "renew", "b").Text);
            Assert.Equal("/Admin/ManageMenu", b.Post("/Account/ChangePass", "name", "admin", "old", "pw", "new1", "new", "renew", "new").Location);
            // After the change, the old password is refused.
            Assert.Contains("Wrong email or password", b.Post("/Account/validuser", "email", "admin@mail.com", "passward", "pw").Text);
            Assert.Equal("/Admin/ManageMenu", b.Post("/Account/validuser", "email", "admin@mail.com", "passward", "new").Location);
            b.Post("/Account/ChangePass", "name", "admin", "old", "new", "new1", "pw", "renew", "pw");//Back, for the other tests
        }
    }
}
