// Stand-in for Microsoft.AppCenter.Crashes, which is not served here: a service type to name in
// AppCenter.Start, with no behaviour of its own.
namespace Microsoft.AppCenter.Crashes
{
    public static class Crashes
    {
    }
}
