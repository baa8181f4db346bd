namespace CalroRa.Services
{
    /// <summary>
    /// The service used by test runs: the real service, plus a switch that test tooling turns
    /// off to make the app behave as offline (AppHelper.IsConnected honours it).
    /// </summary>
    public class AXLEMockService : AXLED365Service
    {
        public bool IsConnected { get; set; } = true;
    }
}
