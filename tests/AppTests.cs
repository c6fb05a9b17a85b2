/*
 * Checks that starting the app as the host does lands on MovieSearch with AppCenter started for
 * Analytics and Crashes, and that Title and NotificationEnabled set before sleep are read back by
 * a new App.
 */
using System;
using System.IO;
using Xunit;

namespace GreetPage.Tests
{
    public class AppTests
    {
        [Fact]
        public void StartsOnMovieSearchWithAppCenterAndKeepsPropertiesAcrossRestart()
        {
            var output = new StringWriter();
            var console = Console.Out;
            Console.SetOut(output);
            Assert.IsType<MovieSearch>(Phone.Start());
            Console.SetOut(console);
            Assert.Contains("AppCenter started: Analytics, Crashes", output.ToString());

            var app = (App)App.Current;
            app.Title = "Kept";
            app.NotificationEnabled = true;
            // SendSleep makes Xamarin save Properties through the registered PropertiesStore, into
            // Properties.xml in Phone's temporary folder.
            app.SendSleep();

            var next = new App();
            Assert.Equal("Kept", next.Title);
            Assert.True(next.NotificationEnabled);
        }
    }
}
