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
            foreach (var path in new[] { "/", "/Home/About" })
            {
                var page = b.Get(path);
                Assert.Equal(200, page.Status);
                Assert.Contains("href=\"/Admin/ManageMenu\"", page.Text);
            }
            Assert.Contains("foodOrder takes your food orders", b.Get("/Home/About").Text);
            Assert.Equal("/", b.Get("/Home/dating?date=2026-12-11").Location);
        }
    }
}
