/*
 * Drives the site's account pages the way a browser would. Open fetches a page and keeps its path
 * and HTML, and PostBack sends that page's form back, so every PostBack needs an earlier Open or
 * PostBack on the same instance. Redirects are not followed, so success shows up as 302 Found with
 * a Location header. A new PageTests() acts as a second visitor that is not signed in.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace MeridianDevicesServer.Tests
{
    // Through the site that the start command serves, each test a visitor with cookies of its own.
    public class PageTests
    {
        /// <summary>
        /// Every registration uses this password, so LogIn can sign in with it later.
        /// </summary>
        private const string Password = "Passw0rd!";
        /// <summary>
        /// Redirects are turned off so the tests can check the 302 and its Location.
        /// </summary>
        private readonly HttpClient _client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }) { BaseAddress = new Uri(MessageServiceTests.Site) };
        private string _path, _page;

        private string Open(string path)
        {
            _path = path;
            return _page = _client.GetStringAsync(path).Result;
        }

        // Posts the open page's form back with its hidden fields; each field whose name ends in a key takes the value after it.
        private HttpResponseMessage PostBack(params string[] keysAndValues)
        {
            // The pattern needs the type, name, id and value attributes in that order; values are
            // HTML-decoded, so &amp; is posted as &.
            var form = Regex.Matches(_page, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]+\" value=\"([^\"]*)\"").Cast<Match>()
                            .ToDictionary(m => m.Groups[1].Value, m => WebUtility.HtmlDecode(m.Groups[2].Value));
            // A key matches a name by suffix, and Single throws if no name or several names match.
            // The leading $ stops "$Password" from also matching a name ending in
            // "$ConfirmPassword".
            var names = Regex.Matches(_page, "name=\"([^\"]+)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
            // The arguments come in key and value pairs, so an odd count fails at i + 1.
            for (int i = 0; i < keysAndValues.Length; i += 2)
                form[names.Single(name => name.EndsWith(keysAndValues[i]))] = keysAndValues[i + 1];
            var response = _client.PostAsync(_path, new FormUrlEncodedContent(form)).Result;
            // The reply becomes the current page, so the next PostBack sends its fields, as the
            // Continue step needs.
            _page = response.Content.ReadAsStringAsync().Result;
            return response;
        }

        // Registers a new user, answering with its name and where the site then sends the browser.
        private string[] Register(string returnUrl)
        {
            // Eight hex characters from a GUID keep user names from clashing across tests and
            // runs.
            var userName = "user" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Open("Account/Register.aspx?ReturnUrl=" + WebUtility.UrlEncode(returnUrl));
            var response = PostBack("$UserName", userName, "$Password", Password, "$ConfirmPassword", Password, "$Email", userName + "@example.com",
                                    "$Question", "Colour?", "$Answer", "Blue", "$StepNextButtonButton", "Create User");
            // Found means the user was created and the site redirected the browser.
            Assert.Equal(HttpStatusCode.Found, response.StatusCode);
            return new[] { userName, response.Headers.Location.ToString() };
        }

        private HttpStatusCode LogIn(string userName, string password)
        {
            Open("Account/Login.aspx");
            // The tests expect Found on success and OK when the page comes back with an error.
            return PostBack("$UserName", userName, "$Password", password, "$LoginButton", "Log In").StatusCode;
        }

        [Fact]
        public void HomeAndAboutOpenInTheMasterWithItsLinks()
        {
            var home = Open("");
            var about = Open("About.aspx");
            Assert.Contains("<h2>Meridian Devices Server</h2>", home);
            Assert.Contains("<h2>About</h2>", about);
            foreach (var page in new[] { home, about })
            {
                Assert.Contains("href=\"Default.aspx\">Home</a>", page);
                Assert.Contains("href=\"About.aspx\">About</a>", page);
                Assert.Contains("href=\"Account/Login.aspx\">Log In</a>", page);
            }
        }

        [Fact]
        public void RegisterSignsInAndFollowsOnlyALocalReturnUrl()
        {
            var registered = Register("/About.aspx");
            Assert.Equal("/About.aspx", registered[1]);
            Assert.Contains("Welcome <span>" + registered[0] + "</span>", Open("About.aspx"));

            // A return URL on another host is expected to send the browser to "/".
            Assert.Equal("/", Register("http://example.com/")[1]);
        }

        [Fact]
        public void LogInTakesOnlyTheRightPassword()
        {
            // A separate visitor registers, so this instance stays anonymous for the failed login
            // that follows.
            var userName = new PageTests().Register("")[0];
            Assert.Contains("href=\"Register.aspx?ReturnUrl=%2fAbout.aspx\"", Open("Account/Login.aspx?ReturnUrl=%2fAbout.aspx"));

            Assert.Equal(HttpStatusCode.OK, LogIn(userName, "Wr0ngPass!"));
            Assert.DoesNotContain(userName, Open(""));
            Assert.Equal(HttpStatusCode.Found, LogIn(userName, Password));
            Assert.Contains("Welcome <span>" + userName + "</span>", Open(""));
        }

        [Fact]
        public void ChangePasswordReachesSuccessAndTheNewPasswordLogsIn()
        {
            var userName = Register("")[0];
            Open("Account/ChangePassword.aspx");
            PostBack("$CurrentPassword", Password, "$NewPassword", "N3wPassw0rd!", "$ConfirmNewPassword", "N3wPassw0rd!", "$ChangePasswordPushButton", "Change Password");
            // After the first post, the page holds the Continue button, and pressing it is
            // expected to redirect to the success page.
            Assert.Equal("/Account/ChangePasswordSuccess.aspx", PostBack("$ContinuePushButton", "Continue").Headers.Location.ToString());

            // A fresh visitor proves the new password works without the session from registration.
            Assert.Equal(HttpStatusCode.Found, new PageTests().LogIn(userName, "N3wPassw0rd!"));
        }

        [Fact]
        public void LogOutLeavesTheUserAnonymous()
        {
            var userName = Register("")[0];
            // The log out link is a __doPostBack call; its target sits between HTML-encoded
            // quotes, and the first such link is taken.
            var logOut = Regex.Match(Open(""), "__doPostBack\\(&#39;(.*?)&#39;").Groups[1].Value;
            PostBack("__EVENTTARGET", logOut);

            Assert.DoesNotContain(userName, Open(""));
            // _page still holds the home page that Open fetched just before.
            Assert.Contains("Log In", _page);
        }
    }
}
