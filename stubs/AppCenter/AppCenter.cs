// Stand-in for Microsoft.AppCenter's AppCenter class, which is not served here. It sends nothing
// anywhere: Start only says which services it was given.
using System;
using System.Linq;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        public static void Start(string appSecret, params Type[] services)
        {
            Console.WriteLine("AppCenter started: " + string.Join(", ", services.Select(s => s.Name)));
        }
    }
}
