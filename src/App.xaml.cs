/*
 * Sets up the app: it shows the movie search page at startup, starts App Center analytics and
 * crash reporting each time the app starts, and keeps two settings in the persisted Properties
 * dictionary.
 */
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GreetPage
{
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();

            MainPage = new MovieSearch();
        }

        protected override void OnStart()
        {
            // Analytics and Crashes are passed together so both services start from this one call.
            AppCenter.Start("android=00000000-0000-0000-0000-000000000000;", typeof(Analytics), typeof(Crashes));
        }

        protected override void OnSleep()
        {
            // Handle when your app sleeps
        }

        protected override void OnResume()
        {
            // Handle when your app resumes
        }

        const string TitleKey = "Title";

        public string Title
        {
            get
            {
                // A Title that was never set reads as an empty string rather than failing on a
                // missing key.
                if (Properties.ContainsKey(TitleKey))
                {

                    return Properties[TitleKey].ToString();
                }
                else
                {
                    return "";
                }
            }
            set
            {
                Properties[TitleKey] = value;
            }
        }

        const string NotificationKey = "NotificationEnabled";

        public bool NotificationEnabled
        {
            get
            {
                // A stored value is cast straight to bool, and a missing key reads as false.
                return Properties.ContainsKey(NotificationKey) ? ((bool)Properties[NotificationKey]) : false;
            }
            set
            {
                Properties[NotificationKey] = value;

            }
        }
    }
}
