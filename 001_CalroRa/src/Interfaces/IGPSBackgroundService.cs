/*
 * Starts and stops a background GPS service, announcing startup through ServiceStartedEvent.
 */
using System;
namespace CalroRa.Interfaces
{
    public interface IGPSBackgroundService
    {
        void Start();

        void Stop();

        event EventHandler ServiceStartedEvent;
    }
}
