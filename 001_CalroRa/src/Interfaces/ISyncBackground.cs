/*
 * Offers awaitable registerTask and runTask operations for background sync work.
 */
using System.Threading.Tasks;

namespace CalroRa.Interfaces
{
    public interface ISyncBackground
    {
        Task registerTask();

        Task runTask();
    }
}
