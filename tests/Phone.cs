using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using GreetPage.FormsHost;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GreetPage.Tests
{
    /// <summary>
    /// Runs the app on the host's platform stand-in, with stubs/WebApis on a free loopback port,
    /// and records the alerts it shows.
    /// </summary>
    public static class Phone
    {
        /// <summary>
        /// Each alert is stored as "Title: Message" and answered false at once; Launch clears the
        /// queue for every new app.
        /// </summary>
        public static readonly ConcurrentQueue<string> Alerts = new ConcurrentQueue<string>();
        public static readonly string ServerUrl;
        public static string ActionSheetChoice;

        static Phone()
        {
            PlatformServices.Init(Directory.CreateTempSubdirectory().FullName);
            MessagingCenter.Subscribe<Page, AlertArguments>(Alerts, Page.AlertSignalName, (page, alert) =>
            {
                Alerts.Enqueue(alert.Title + ": " + alert.Message);
                alert.SetResult(false);
            });
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(Alerts, Page.ActionSheetSignalName, (page, sheet) => sheet.SetResult(ActionSheetChoice));

            // Binds port 0 only to learn a free port number, then stops so the server can bind
            // that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var url = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            ServerUrl = url;
            Environment.SetEnvironmentVariable("TMDB_URL", url + "/3");
            Environment.SetEnvironmentVariable("POSTS_URL", url + "/posts");
            // Runs the WebApis entry point on a pool thread; it blocks in app.Run, so the task is
            // never awaited.
            Task.Run(() => Assembly.Load("WebApis").EntryPoint.Invoke(null, new object[] { new[] { "--urls", url } }));
            // Polls /posts up to 300 times, 100 ms apart, which is about 30 seconds; if the server
            // never answers, the loop just ends and the tests go on.
            for (var tries = 0; tries < 300; tries++)
            {
                try
                {
                    GetAsync("/posts").Wait();
                    break;
                }
                catch (AggregateException)
                {
                    Thread.Sleep(100);
                }
            }
        }

        /// <summary>
        /// Starts the app as the host does, with the named page on top, not shown yet.
        /// </summary>
        public static App Launch(params string[] args)
        {
            Alerts.Clear();
            return FormsHost.Program.Start(args);
        }

        public static Page Start(params string[] args)
        {
            return FormsHost.Program.Show(Launch(args));
        }

        public static T Find<T>(Page page, Func<T, bool> match = null) where T : Element
        {
            // First throws InvalidOperationException when no element matches, which fails the
            // calling test.
            return Screen.Elements(page).OfType<T>().First(e => match == null || match(e));
        }

        public static void Click(Page page, string text)
        {
            ((IButtonController)Find<Button>(page, b => b.Text == text)).SendClicked();
        }

        public static string[] Rows(ListView list)
        {
            return list.TemplatedItems.Select(Screen.RowText).ToArray();
        }

        public static Task<string> GetAsync(string path)
        {
            return new HttpClient().GetStringAsync(ServerUrl + path);
        }

        public static async Task WaitFor(Func<bool> condition)
        {
            // Up to 500 polls 20 ms apart, about 10 seconds; the final assert checks once more, so
            // a condition that turns true on the last wait still passes.
            for (var tries = 0; tries < 500 && !condition(); tries++)
            {
                await Task.Delay(20);
            }
            Assert.True(condition());
        }
    }
}
