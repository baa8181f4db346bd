/*
 * Abstracts device queries that return the device name and carrier name as strings.
 */
namespace CalroRa.Interfaces
{
    public interface IDeviceInfo
    {
        string GetDeviceName();

        string GetCarrierName();
    }
}
