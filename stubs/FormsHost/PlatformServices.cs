// Stand-in for the phone's Xamarin.Forms platform (no platform package is served here): the
// platform services that GreetPage's pages reach, for a console host. Members no page reaches
// throw NotSupportedException.
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace GreetPage.FormsHost
{
    public class PlatformServices : IPlatformServices
    {
        readonly string _folder;

        PlatformServices(string folder)
        {
            _folder = folder;
        }

        /// <summary>
        /// Makes Xamarin.Forms usable: the app's files and saved Properties go to the folder.
        /// </summary>
        public static void Init(string folder)
        {
            Directory.CreateDirectory(folder);
            Device.PlatformServices = new PlatformServices(folder);
            DependencyService.RegisterSingleton<ISystemResourcesProvider>(new SystemResources());
            DependencyService.RegisterSingleton<IDeserializer>(new PropertiesStore(Path.Combine(folder, "Properties.xml")));
        }

        public bool IsInvokeRequired
        {
            // Always false in this stub, so Xamarin.Forms never asks to switch threads; on a
            // phone's platform it is true whenever the caller is off the UI thread.
            get { return false; }
        }

        public OSAppTheme RequestedTheme
        {
            get { return OSAppTheme.Unspecified; }
        }

        public string RuntimePlatform
        {
            get { return Device.Android; }
        }

        public void BeginInvokeOnMainThread(Action action)
        {
            // Runs the action at once on the calling thread, where a phone's platform queues it to
            // run later on its UI thread.
            action();
        }

        public Assembly[] GetAssemblies()
        {
            return AppDomain.CurrentDomain.GetAssemblies();
        }

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            // Android's sizes: Default, Micro, Small, Medium, Large.
            double[] sizes = { 14, 10, 14, 17, 22 };
            return (int)size < sizes.Length ? sizes[(int)size] : 14;
        }

        public IIsolatedStorageFile GetUserStoreForApplication()
        {
            return new IsolatedStorage(_folder);
        }

        public Ticker CreateTicker() { throw new NotSupportedException(); }
        public string GetHash(string input) { throw new NotSupportedException(); }
        public string GetMD5Hash(string input) { throw new NotSupportedException(); }
        public Color GetNamedColor(string name) { throw new NotSupportedException(); }
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) { throw new NotSupportedException(); }
        public void OpenUriAction(Uri uri) { throw new NotSupportedException(); }
        public void StartTimer(TimeSpan interval, Func<bool> callback) { throw new NotSupportedException(); }
        public void QuitApplication() { throw new NotSupportedException(); }
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) { throw new NotSupportedException(); }
    }
}
