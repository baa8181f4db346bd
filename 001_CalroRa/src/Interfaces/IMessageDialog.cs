/*
 * Prompts for text with a message and title; defaultText defaults to null and the keyboard type to
 * Auto.
 */
using System;
using System.Threading.Tasks;

namespace CalroRa.Interfaces
{
    public interface IMessageDialog
    {
        Task<string> AskForString(string message, string title, string defaultText = null, CalroRa.Enums.Enum.InputKeyboardType inputKeyboardType = CalroRa.Enums.Enum.InputKeyboardType.Auto);
    }
}
