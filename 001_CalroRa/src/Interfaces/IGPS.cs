/*
 * Starts GPS asynchronously, stops it synchronously, and raises GPSStarted to announce startup.
 */
using System;
using System.Threading.Tasks;

namespace CalroRa.Interfaces
{
    public interface IGPS
    {
        Task StartGPS();

        void StopGPS();

        event EventHandler GPSStarted;
    }
}
