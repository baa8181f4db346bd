// Stand-in for Analytics of the Microsoft.AppCenter.Analytics SDK (assembly Microsoft.AppCenter.Analytics), which is
// not served. The app only names it when it starts App Center; it tracks no event.
namespace Microsoft.AppCenter.Analytics
{
    /// <summary>
    /// The analytics service of App Center.
    /// </summary>
    public static class Analytics
    {
    }
}
