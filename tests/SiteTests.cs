/*
 * Runs end-to-end checks against a running copy of the site over HTTP, keeping cookies so that a
 * login carries over to later requests in the same test. Each test gets a fresh client and a short
 * random id, which is added to emails, titles and file names so that repeated runs do not collide
 * with stored data. Helpers build URL-encoded or multipart posts and report the path the site
 * finally redirected to, and most assertions use that path to check where the site sent the
 * browser.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

namespace StackTutorial.Tests
{
    // Drives the site started by "./start.sh test" over HTTP, as a browser does.
    public class SiteTests
    {
        /// <summary>
        /// Setting SITE overrides the base address; without it the tests use the local default
        /// port.
        /// </summary>
        private static readonly string Site = Environment.GetEnvironmentVariable("SITE") ?? "http://127.0.0.1:8080";
        /// <summary>
        /// The cookie container holds the login cookie between calls; since xUnit builds a new
        /// instance for each test, every test starts logged out.
        /// </summary>
        private readonly HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri(Site) };
        /// <summary>
        /// The first 8 of the 32 hex digits of a new GUID, for example 3f2a9c1b.
        /// </summary>
        private readonly string id = Guid.NewGuid().ToString("N").Substring(0, 8);

        private Task<HttpResponseMessage> Post(string path, params string[] fields)
        {
            var form = new List<KeyValuePair<string, string>>();
            // The fields alternate between name and value, so Post(p, "a", "1", "b", "2") sends
            // a=1&b=2; the count must be even or fields[i + 1] runs past the end.
            for (int i = 0; i < fields.Length; i += 2)
            {
                form.Add(new KeyValuePair<string, string>(fields[i], fields[i + 1]));
            }
            return client.PostAsync(path, new FormUrlEncodedContent(form));
        }

        private Task<HttpResponseMessage> SignUp(string name, string email, string pass, string cpass, string photo)
        {
            var form = new MultipartFormDataContent();
            form.Add(new StringContent(name), "name");
            form.Add(new StringContent(email), "email");
            form.Add(new StringContent(pass), "pass");
            form.Add(new StringContent(cpass), "Cpass");
            // An empty photo name sends an empty file part, which the site treats as no photo; any
            // other name carries the bytes 1, 2, 3 so that the stored file can be compared later.
            var file = new ByteArrayContent(photo == "" ? new byte[0] : new byte[] { 1, 2, 3 });
            // The quotes are written in by hand, so the header reads name="image";
            // filename="p….jpg".
            file.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data") { Name = "\"image\"", FileName = "\"" + photo + "\"" };
            form.Add(file);
            return client.PostAsync("/Account/Signup", form);
        }

        private static string Path(HttpResponseMessage r)
        {
            // HttpClient follows redirects and RequestMessage then holds the last request, so this
            // is the final path, for example "/" after a successful sign-up.
            return r.RequestMessage.RequestUri.AbsolutePath;
        }

        private async Task<string> LogIn(string email, string pass)
        {
            var r = await Post("/Account/login", "email", email, "pass", pass);
            // Joins the landing path and the page body with a space, so callers can test both with
            // StartsWith or Contains.
            return Path(r) + " " + await r.Content.ReadAsStringAsync();
        }

        [Fact]
        public async Task HomeOpensForGuest()
        {
            var page = await client.GetStringAsync("/");
            Assert.Contains("Search articles", page);
            Assert.DoesNotContain("Welcome!", page);
        }

        [Fact]
        public async Task SignUpWithAndWithoutPhoto()
        {
            var photo = "p" + id + ".jpg";
            Assert.Equal("/", Path(await SignUp("Ann", "ann" + id + "@x.example", "pw", "pw", photo)));
            var home = await LogIn("ann" + id + "@x.example", "pw");
            Assert.Contains("Welcome!  Ann", home);
            // The site serves the stored photo under a 32-hex-digit name rather than the uploaded
            // one, so the link is read from the home page.
            var image = Regex.Match(home, "/Files/[0-9a-f]{32}.jpg").Value;
            Assert.Equal(new byte[] { 1, 2, 3 }, await client.GetByteArrayAsync(image));
            Assert.Contains("ann" + id, await client.GetStringAsync("/Account/Details"));

            Assert.Equal("/", Path(await SignUp("Bob", "bob" + id + "@x.example", "pw", "pw", "")));
            // A sign-up without a photo gets a fixed default image.
            Assert.Contains("/Files/be9317f9b8.jpg", await LogIn("bob" + id + "@x.example", "pw"));
            await SignUp("Cal", "cal" + id + "@x.example", "pw", "pw", photo);
            // A later user who uploads the same file name gets a new stored file, not Ann's.
            Assert.DoesNotContain(image, await LogIn("cal" + id + "@x.example", "pw"));
        }

        [Fact]
        public async Task EmailCheckAndRefusedSignUps()
        {
            var email = "cy" + id + "@x.example";
            // CheckUserName answers with a JSON string, hence the quotes in the expected text.
            Assert.Equal("\"Email available!\"", await client.GetStringAsync("/Account/CheckUserName?e=" + email));
            var r = await SignUp("Cy", email, "pw", "other", "");
            Assert.Equal("/Account/Signup", Path(r));
            Assert.Contains("do not match", await r.Content.ReadAsStringAsync());
            r = await SignUp("Cy", email, "pw", "pw", "notes.txt");
            Assert.Contains("must be a .jpg", await r.Content.ReadAsStringAsync());
            // The refused sign-ups, one with mismatched passwords and one with a non-.jpg photo,
            // left the email unregistered.
            Assert.Equal("\"Email available!\"", await client.GetStringAsync("/Account/CheckUserName?e=" + email));

            await SignUp("Cy", email, "pw", "pw", "");
            Assert.Equal("\"Email already registered\"", await client.GetStringAsync("/Account/CheckUserName?e=" + email));
            // A second sign-up with a taken email is redirected to signerror.
            Assert.Equal("/Account/signerror", Path(await SignUp("Cy", email, "pw", "pw", "")));
        }

        [Fact]
        public async Task LogInAndOut()
        {
            var email = "dee" + id + "@x.example";
            await SignUp("Dee", email, "pw", "pw", "");
            var wrong = await LogIn(email, "bad");
            // A wrong password ends on validatelogin without logging the user in.
            Assert.StartsWith("/Account/validatelogin ", wrong);
            Assert.DoesNotContain("Welcome!", wrong);
            Assert.StartsWith("/ ", await LogIn(email, "pw"));
            var r = await client.GetAsync("/Account/logout");
            Assert.Equal("/", Path(r));
            Assert.DoesNotContain("Welcome!", await r.Content.ReadAsStringAsync());

            // The result is ignored because another test may already have created this account;
            // either way this login lands on /Admin.
            await SignUp("Admin", "Admin@mail.example", "admin", "admin", "");
            Assert.StartsWith("/Admin ", await LogIn("Admin@mail.example", "admin"));
        }

        [Fact]
        public async Task ArticlesAreSavedListedAndSearched()
        {
            // Saving while logged out redirects to the login page.
            Assert.Equal("/Account/login", Path(await Post("/Home/Save", "title", "gamma" + id, "Art", "x")));
            await SignUp("Eve", "eve" + id + "@x.example", "pw", "pw", "");
            await LogIn("eve" + id + "@x.example", "pw");
            Assert.Equal("/", Path(await Post("/Home/Save", "title", "alpha" + id, "Art", "text " + id)));
            await Post("/Home/Save", "title", "beta" + id, "Art", "more");
            var list = await client.GetStringAsync("/Home/Tags");
            // Tags lists each article's title, text and author in that order.
            Assert.Matches("alpha" + id + "</h3>\\s*<p>text " + id + "</p>\\s*<p>by Eve", list);

            var found = await client.GetStringAsync("/Home/Search?v=alpha" + id);
            // Search answers in JSON, so a match appears as a title property.
            Assert.Contains("\"title\":\"alpha" + id + "\"", found);
            Assert.DoesNotContain("beta" + id, found);
        }

        [Fact]
        public async Task QuestionIsSavedAndListed()
        {
            Assert.Equal("/Account/login", Path(await Post("/Home/SaveQ", "Ques", "how " + id)));
            await SignUp("Fay", "fay" + id + "@x.example", "pw", "pw", "");
            await LogIn("fay" + id + "@x.example", "pw");
            Assert.Equal("/", Path(await Post("/Home/SaveQ", "Ques", "why " + id)));
            Assert.Contains("why " + id, await client.GetStringAsync("/Home/ViewQuestion"));
        }

        [Fact]
        public async Task AboutAndContactOpen()
        {
            Assert.Contains("Your application description page.", await client.GetStringAsync("/Home/About"));
            Assert.Contains("Your contact page.", await client.GetStringAsync("/Home/Contact"));
        }

        [Fact]
        public async Task AdminAddsAndDeletesUser()
        {
            Assert.Equal("/Account/login", Path(await client.GetAsync("/Admin")));
            await SignUp("Admin", "Admin@mail.example", "admin", "admin", "");
            await LogIn("Admin@mail.example", "admin");
            // The anti-forgery token is scraped from the hidden input of the add form and posted
            // back with the same cookies.
            var token = Regex.Match(await client.GetStringAsync("/Admin/Add"), "Token\" type=\"hidden\" value=\"([^\"]+)").Groups[1].Value;
            Assert.Equal("/Admin", Path(await Post("/Admin/AddUser", "__RequestVerificationToken", token, "name", "Gus", "email", "gus" + id + "@x.example", "pass", "pw", "Cpass", "pw")));
            var list = await client.GetStringAsync("/Admin");
            // The delete link sits in the table cell right after the user's email.
            var delete = Regex.Match(list, "gus" + id + "@x.example</td><td><a href=\"([^\"]+)\"").Groups[1].Value;
            Assert.StartsWith("/Admin/Delete/", delete);
            await client.GetAsync(delete);
            // Requesting the same delete link a second time still ends on /Admin, so deleting a
            // user who is already gone does not fail.
            Assert.Equal("/Admin", Path(await client.GetAsync(delete)));
            Assert.DoesNotContain("gus" + id, await client.GetStringAsync("/Admin"));
        }
    }
}
