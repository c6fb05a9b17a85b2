using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xunit;

namespace GreetPage.Tests
{
    public class MovieSearchTests
    {
        [Fact]
        public async Task NameLongerThanSixCharactersListsTheMatchingMovies()
        {
            var page = Phone.Start();
            var list = Phone.Find<ListView>(page);

            Phone.Find<SearchBar>(page).Text = "back to the future";

            // The search finishes asynchronously, so the test polls until the page sets
            // ItemsSource instead of asserting at once.
            await Phone.WaitFor(() => list.ItemsSource != null);
            Assert.Equal(new[]
            {
                "https://image.tmdb.org/t/p/w185_and_h278_bestv2/btf1.jpg | Back to the Future | 1985-07-03",
                "https://image.tmdb.org/t/p/w185_and_h278_bestv2/btf2.jpg | Back to the Future Part II | 1989-11-22",
                "https://image.tmdb.org/t/p/w185_and_h278_bestv2/btf3.jpg | Back to the Future Part III | 1990-05-25"
            }, Phone.Rows(list));
            Assert.False(Phone.Find<ActivityIndicator>(page).IsRunning);
        }

        [Fact]
        public void SixCharactersOrFewerStartNoSearch()
        {
            var page = Phone.Start();

            // Exactly six characters, the boundary the test name names; the assertions run
            // straight away because no request should start at all.
            Phone.Find<SearchBar>(page).Text = "Jurass";

            Assert.False(Phone.Find<ActivityIndicator>(page).IsRunning);
            Assert.Null(Phone.Find<ListView>(page).ItemsSource);
        }

        [Fact]
        public async Task FailedSearchShowsAnAlertAndStopsTheSpinner()
        {
            var page = Phone.Start();
            var spinner = Phone.Find<ActivityIndicator>(page);
            // Port 0 lets the system pick a free port, and LocalEndpoint then gives the one
            // chosen.
            var server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            var url = Environment.GetEnvironmentVariable("TMDB_URL");
            Environment.SetEnvironmentVariable("TMDB_URL", "http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port + "/3");
            try
            {
                Phone.Find<SearchBar>(page).Text = "Jurassic Park";
                // The spinner is already running because the request is now waiting on the
                // listener, which has not answered yet.
                Assert.True(spinner.IsRunning);

                // The search fails only now, when the server answers with an error.
                using (var stream = server.AcceptTcpClient().GetStream())
                {
                    // Reads the request once, up to 4096 bytes, without parsing it, and then
                    // replies 500 with an empty body.
                    stream.Read(new byte[4096], 0, 4096);
                    var answer = Encoding.ASCII.GetBytes("HTTP/1.1 500 Internal Server Error\r\nContent-Length: 0\r\n\r\n");
                    stream.Write(answer, 0, answer.Length);
                }

                await Phone.WaitFor(() => Phone.Alerts.Contains("Error: Unable to retrieve movies"));
                Assert.False(spinner.IsRunning);
            }
            finally
            {
                server.Stop();
                // Restoring TMDB_URL matters because Phone's static constructor set it only once,
                // for every later test.
                Environment.SetEnvironmentVariable("TMDB_URL", url);
            }
        }
    }
}
