/*
 * Starts the real site once for the whole test collection and gives tests ways to talk to it. The
 * constructor copies src/ to a temporary directory and deletes the copied database so the site
 * starts empty. It then picks a free port, launches start.sh, polls until the home page answers,
 * and creates the admin before any test. Browser wraps an HttpClient with its own cookies and
 * without following redirects, so tests read redirects as Location values. Page reads the status,
 * Location and body at once. Sql runs sqlite3 on the copy's database, and Dispose stops the site
 * and removes the directory.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace foodOrder.Tests
{
    // The site as start.sh runs it, on a copy of src/ with a fresh database and a port of its own.
    public class Site : IDisposable
    {
        private readonly Process process;
        /// <summary>
        /// A new GUID per run keeps each copy in its own directory.
        /// </summary>
        public readonly string Root = Path.Combine(Path.GetTempPath(), "foodOrder-" + Guid.NewGuid().ToString("N"));
        public readonly string Url;

        public Site()
        {
            var repo = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../.."));
            Run("cp", "-r", Path.Combine(repo, "src"), Root);
            File.Delete(Path.Combine(Root, "App_Data", "foodOrder.db"));
            // Port 0 lets the system pick a free port. The listener is stopped at once so the site
            // can bind that port itself.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Url = "http://127.0.0.1:" + port;
            process = Process.Start("bash", new[] { Path.Combine(repo, "start.sh"), port.ToString(), Root });
            // Up to 120 tries one second apart, about two minutes, while connection errors during
            // start-up are ignored.
            for (int i = 0; i < 120; i++)
            {
                try
                {
                    if (Client().Get("/").Status == 200)
                    {
                        // Done before any test runs, so the admin is the first account on the
                        // fresh database.
                        Customer("admin");//Id 1
                        return;
                    }
                }
                catch (HttpRequestException) { }
                Thread.Sleep(1000);
            }
            throw new Exception("the site did not start");
        }

        private static void Run(string file, params string[] args)
        {
            // Waiting for exit makes sure the copy is complete before the database file is
            // deleted.
            Process.Start(file, args).WaitForExit();
        }

        // What the site's database holds, as sqlite3 prints it.
        public string Sql(string query)
        {
            var info = new ProcessStartInfo("sqlite3", new[] { Path.Combine(Root, "App_Data", "foodOrder.db"), query }) { RedirectStandardOutput = true };
            // Trim drops the trailing newline. Rows come out on separate lines with columns joined
            // by "|", and no match gives an empty string.
            return Process.Start(info).StandardOutput.ReadToEnd().Trim();
        }

        public Browser Client()
        {
            return new Browser(Url);
        }

        // Signs up (unless signed up already) and logs in the customer of that name; "admin" is the admin.
        public Browser Customer(string name)
        {
            var b = Client();
            // The sign-up is posted every time. Logging in on the same browser afterwards gives a
            // signed-in session whether or not the account already existed.
            b.Post("/Account/FuncSignUp", "name", name, "email", name + "@mail.com", "password", "pw", "password1", "pw");
            b.Post("/Account/validuser", "email", name + "@mail.com", "passward", "pw");
            return b;
        }

        // The admin adds a menu item; its Id.
        public string AddItem(string item, string catagory, string price)
        {
            Customer("admin").Post("/Menu/additem", "item", item, "catagory", catagory, "price", price);
            // max(Id) picks the newest row when the same item name has been added more than once.
            return Sql("select max(Id) from Menus where item = '" + item + "'");
        }

        public void Dispose()
        {
            // kill asks the bash process to stop. If it has not exited within 10 seconds, the
            // whole process tree is killed.
            Run("kill", process.Id.ToString());
            if (!process.WaitForExit(10000)) process.Kill(true);
            Directory.Delete(Root, true);
        }
    }

    public class Browser
    {
        private readonly HttpClient http;

        public Browser(string url)
        {
            // Redirects are not followed, so a test sees the redirect's Location instead of the
            // page it leads to. Each Browser keeps its own cookies and so its own session.
            var handler = new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = false };
            http = new HttpClient(handler) { BaseAddress = new Uri(url), Timeout = TimeSpan.FromSeconds(90) };
        }

        public Page Get(string path)
        {
            return new Page(http.GetAsync(path).Result);
        }

        public Page Post(string path, params string[] fields)
        {
            var form = new List<KeyValuePair<string, string>>();
            // Fields are taken as name and value pairs, so an odd count runs past the end of the
            // array.
            for (int i = 0; i < fields.Length; i += 2) form.Add(new KeyValuePair<string, string>(fields[i], fields[i + 1]));
            return new Page(http.PostAsync(path, new FormUrlEncodedContent(form)).Result);
        }

        public Page Send(string path, HttpContent content)
        {
            return new Page(http.PostAsync(path, content).Result);
        }
    }

    public class Page
    {
        public readonly int Status;
        public readonly string Location;
        public readonly string Text;

        public Page(HttpResponseMessage response)
        {
            Status = (int)response.StatusCode;
            // Location stays null when the reply has no such header. OriginalString keeps the path
            // exactly as the site sent it.
            Location = response.Headers.Location?.OriginalString;
            Text = response.Content.ReadAsStringAsync().Result;
        }
    }

    /// <summary>
    /// Binds the collection name to the fixture, so all three test classes share one Site and xUnit
    /// does not run them in parallel with each other.
    /// </summary>
    [CollectionDefinition("site")]
    public class SiteCollection : ICollectionFixture<Site>
    {
    }
}
