/*
 * Extends ICommand with an awaitable ExecuteAsync so callers can await command completion.
 */
using System.Threading.Tasks;
using System.Windows.Input;

namespace CalroRa.Interfaces
{
    public interface IAsyncCommand : ICommand
    {
        Task ExecuteAsync(object parameter);
    }
}
