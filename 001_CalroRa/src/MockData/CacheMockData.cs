using CalroRa.Models.DTOs;

namespace CalroRa.MockData
{
    /// <summary>
    /// Offline queue rows for test runs.
    /// </summary>
    public class CacheMockData
    {
        /// <summary>
        /// Queues recordsToSeed generic actions on the current activity (0 when none) for the
        /// active connection, as an action taken offline is queued.
        /// </summary>
        public void seedCacheMockData(int recordsToSeed)
        {
            for (int i = 0; i < recordsToSeed; i++)
            {
                new ActivityActionDTO
                {
                    ActivityTableRecId = App.CurrentActivity?.ActivityRecId ?? 0,
                    SYTATIAActionType = "Generic"
                }.SaveActivityActionDB();
            }
        }
    }
}
