// Stand-in for Microsoft.AppCenter.Analytics, which is not served here: a service type to name in
// AppCenter.Start, with no behaviour of its own.
namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
    }
}
