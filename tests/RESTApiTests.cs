/*
 * UI tests that drive the RESTApi page through Phone and check both its ListView rows and the
 * server's /posts data. The first test loads titles from the server, then clicks Update, Delete
 * and Add in that order, so each step's expected rows build on the previous step. The other tests
 * cover clicks before any posts load and a failed load.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xunit;

namespace GreetPage.Tests
{
    public class RESTApiTests
    {
        [Fact]
        public async Task ListsThePostsThenUpdatesDeletesAndAddsThemOnTheServer()
        {
            var page = Phone.Start("RESTApi");
            var list = Phone.Find<ListView>(page);
            var titles = JsonConvert.DeserializeObject<Post[]>(await Phone.GetAsync("/posts")).Select(p => p.Title).ToArray();
            await Phone.WaitFor(() => Phone.Rows(list).SequenceEqual(titles));

            Phone.Click(page, "Update");
            Assert.Equal(titles[0] + " UPDATED", Phone.Rows(list)[0]);
            // Rows change at once, but the server is polled until it catches up.
            await Phone.WaitFor(() => Phone.GetAsync("/posts").Result.Contains(titles[0] + " UPDATED"));

            Phone.Click(page, "Delete");
            // Deleting row 0, the updated post, leaves the original titles minus the first.
            Assert.Equal(titles.Skip(1), Phone.Rows(list));
            await Phone.WaitFor(() => !Phone.GetAsync("/posts").Result.Contains(titles[0]));

            Phone.Click(page, "Add");
            var added = Phone.Rows(list)[0];
            Assert.StartsWith("Title ", added);
            // A new post goes to the top; the remaining rows keep their order.
            Assert.Equal(titles.Skip(1), Phone.Rows(list).Skip(1));
            await Phone.WaitFor(() => Phone.GetAsync("/posts").Result.Contains(added));
        }

        [Fact]
        public void AddUpdateAndDeleteDoNothingBeforeThePostsLoad()
        {
            var page = ((NavigationPage)Phone.Launch("RESTApi").MainPage).CurrentPage;

            Phone.Click(page, "Add");
            Phone.Click(page, "Update");
            Phone.Click(page, "Delete");

            Assert.Null(Phone.Find<ListView>(page).ItemsSource);
        }

        [Fact]
        public async Task FailedLoadShowsAnAlert()
        {
            var url = Environment.GetEnvironmentVariable("POSTS_URL");
            // Port 1 on loopback makes the load fail; finally restores the variable for later
            // tests.
            Environment.SetEnvironmentVariable("POSTS_URL", "http://127.0.0.1:1/posts");
            try
            {
                Phone.Start("RESTApi");

                await Phone.WaitFor(() => Phone.Alerts.Contains("Error: Unable to retrieve posts"));
            }
            finally
            {
                Environment.SetEnvironmentVariable("POSTS_URL", url);
            }
        }
    }
}
