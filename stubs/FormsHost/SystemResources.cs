// Stand-in for the phone platform's system resources: an empty dictionary, which
// Xamarin.Forms' Application asks for.
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace GreetPage.FormsHost
{
    public class SystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources()
        {
            return new ResourceDictionary();
        }
    }
}
