/*
 * Integration tests that drive the web app through an in-memory host and check the HTML and JSON
 * it sends back. MyFlatFactory runs the app's static preparation once, before any host is built,
 * and each test asks it for an HttpClient to get pages or post forms. Text reads a body only after
 * asserting a 200 status. A client returned by the factory keeps cookies between its requests, so
 * a session opened by one post is still open on that client's later requests, while a new client
 * starts as a guest.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc.Testing;
using Newtonsoft.Json.Linq;
using Xunit;

namespace MyFlat.Tests
{
    /// <summary>
    /// The app as ProgramStart starts it: its preparation (library initialization), then the host of
    /// ProgramStart.CreateHostBuilder over Startup, served in memory.
    /// </summary>
    public class MyFlatFactory : WebApplicationFactory<Startup>
    {
        /// <summary>
        /// A static constructor runs once, before the factory is first used, so the preparation is
        /// done before the first CreateClient builds the host. PrepareToStart is non-public and
        /// static, hence the lookup with NonPublic | Static and Invoke with no target and no
        /// arguments; if the method is not found, GetMethod gives null and the type cannot
        /// initialize.
        /// </summary>
        static MyFlatFactory()
        {
            typeof(Startup).Assembly.GetType("MyFlat.ProgramStart")
                .GetMethod("PrepareToStart", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            BaseModuleInit.Initialize();
        }
    }

    public class MyFlatTests : IClassFixture<MyFlatFactory>
    {
        /// <summary>
        /// The one account code and access code pair the app accepts; the refusal cases below each
        /// break one part of such a pair.
        /// </summary>
        const string RightCode = "1234567890", RightAccess = "1234";

        readonly MyFlatFactory _Factory_;

        public MyFlatTests(MyFlatFactory factory) => _Factory_ = factory;

        /// <summary>
        /// Builds a url-encoded body from name/value tuples in the given order; a command is posted
        /// as its field name with the value "true".
        /// </summary>
        static Task<HttpResponseMessage> PostForm(HttpClient client, string url, params (string, string)[] fields)
        {
            var list = new List<KeyValuePair<string, string>>();
            foreach (var (name, value) in fields) list.Add(new(name, value));
            return client.PostAsync(url, new FormUrlEncodedContent(list));
        }

        static async Task<string> Text(HttpResponseMessage response)
        {
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            // Decoding lets assertions use plain text, e.g. the message "Positive account code
            // (>0)" arrives with '>' written as an HTML entity.
            return WebUtility.HtmlDecode(await response.Content.ReadAsStringAsync());
        }

        [Fact]
        public async Task Home_ShowsLoginFormToGuest()
        {
            string page = await Text(await _Factory_.CreateClient().GetAsync("/"));
            Assert.Contains("name=\"AccessCode\"", page);
            Assert.DoesNotContain("Close session", page);
        }

        /// <summary>
        /// Checks run in this order: exactly ten digits, a positive code, an access code entered,
        /// then the pair matched, then the account found and opened; each row fails at a different
        /// step.
        /// </summary>
        [Theory]
        [InlineData("123456789", "1234", "Account code must contain exactly 10 digits.")]
        [InlineData("12345678x0", "1234", "Account code must contain exactly 10 digits.")]
        [InlineData("0000000000", "1234", "Positive account code (>0) was expected.")]
        [InlineData(RightCode, "", "User access code was not entered.")]
        [InlineData(RightCode, "9999", "The account code and access code do not match.")]
        [InlineData("1999999999", "1", "Account not found.")]
        [InlineData("1000000001", "1", "Access to the account has not been opened.")]
        public async Task OpenSession_RefusesWithMessage(string accountCode, string accessCode, string message)
        {
            string page = await Text(await PostForm(_Factory_.CreateClient(), "/",
                ("AccountCode", accountCode), ("AccessCode", accessCode), ("OpenSession", "true")));
            Assert.Contains(message, page);
            Assert.DoesNotContain("Close session", page);
        }

        [Fact]
        public async Task OpenSession_RightPairShowsAccount_CloseSessionLogsOut()
        {
            HttpClient client = _Factory_.CreateClient();
            string page = await Text(await PostForm(client, "/", ("AccountCode", RightCode), ("AccessCode", RightAccess), ("OpenSession", "true")));
            Assert.Contains("Ivanov I. I.", page);
            Assert.Contains("12 Lenina St., apt. 34", page);

            // A fresh GET on the same client still shows "Close session", so the session survives
            // past the post that opened it.
            page = await Text(await client.GetAsync("/"));
            Assert.Contains("Close session", page);

            page = await Text(await PostForm(client, "/", ("CloseSession", "true")));
            Assert.Contains("name=\"AccessCode\"", page);
            // After closing, a further GET no longer shows the account data.
            Assert.DoesNotContain("Ivanov I. I.", await Text(await client.GetAsync("/")));
        }

        [Fact]
        public async Task Index_PostWithoutCommand_IsIncorrectRequest()
        {
            // A post to "/" without OpenSession or CloseSession is answered with a page (still
            // status 200, as Text asserts) carrying the refusal text.
            Assert.Contains("Incorrect request.", await Text(await PostForm(_Factory_.CreateClient(), "/", ("AccountCode", RightCode))));
        }

        [Fact]
        public async Task Pages_AboutAmusingMonthsError()
        {
            HttpClient client = _Factory_.CreateClient();
            Assert.Contains(MyFlat_Info.ProductDescription, await Text(await client.GetAsync("/Home/About")));
            Assert.Contains("List the months", await Text(await client.GetAsync("/Home/Amusing")));
            string months = await Text(await PostForm(client, "/Home/Amusing", ("GetMonthList", "true")));
            Assert.Contains("<td>1</td><td>Январь</td><td>Января</td>", months);
            Assert.Contains("<td>12</td><td>Декабрь</td><td>Декабря</td>", months);
            // An unknown form field on Amusing yields 400; its status is read directly because
            // Text would fail on anything but 200.
            Assert.Equal(HttpStatusCode.BadRequest, (await PostForm(client, "/Home/Amusing", ("x", "1"))).StatusCode);
            Assert.Contains("An error occurred while processing your request.", await Text(await client.GetAsync("/Home/Error")));
        }

        [Fact]
        public async Task RomanNumbers_GuestIsLimited_TenantIsNot()
        {
            HttpClient client = _Factory_.CreateClient();
            // The JSON is parsed without Text, so no status is asserted here; a guest asking for 3
            // numbers gets "I", "II", "III".
            JObject response = JObject.Parse(await (await client.GetAsync("/api/roman_numbers?count=3")).Content.ReadAsStringAsync());
            Assert.True((bool)response["response_Success"]);
            Assert.Equal(new[] { "I", "II", "III" }, response["response_Items"].Select(item => (string)item["inscription"]));
            // A guest is refused with 401 both above the limit (50) and for a negative count.
            Assert.Equal(HttpStatusCode.Unauthorized, (await client.GetAsync("/api/roman_numbers?count=50")).StatusCode);
            Assert.Equal(HttpStatusCode.Unauthorized, (await client.GetAsync("/api/roman_numbers?count=-1")).StatusCode);

            await Text(await PostForm(client, "/", ("AccountCode", RightCode), ("AccessCode", RightAccess), ("OpenSession", "true")));
            Stopwatch watch = Stopwatch.StartNew();
            // Once the same client has opened a session, count 50 with a delay is allowed, and the
            // elapsed time must reach at least 3000 ms.
            Assert.Equal(HttpStatusCode.OK, (await client.GetAsync("/api/roman_numbers?count=50&withDelay=true")).StatusCode);
            Assert.True(watch.ElapsedMilliseconds >= 3000);
        }
    }
}
