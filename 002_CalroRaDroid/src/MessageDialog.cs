/*
 * Shows a text prompt over the app's main page using Xamarin.Forms' DisplayPromptAsync. The prompt
 * must run on the UI thread, and a TaskCompletionSource carries its answer back to the caller.
 */
using System;
using System.Threading.Tasks;

using Xamarin.Forms;

using CalroRa.Droid;
using CalroRa.Helpers;
using CalroRa.Interfaces;
using static CalroRa.Enums.Enum;

[assembly: Dependency(typeof(MessageDialog))]
namespace CalroRa.Droid
{
    public class MessageDialog : IMessageDialog
    {
        /// <summary>
        /// Shows a prompt over the current main page on the UI thread; a cancelled prompt yields null.
        /// </summary>
        public Task<string> AskForString(string message, string title, string defaultText = null, InputKeyboardType inputKeyboardType = InputKeyboardType.Auto)
        {
            // Lets the method return at once; the task completes only when the prompt on the UI
            // thread is answered.
            var tcs = new TaskCompletionSource<string>();

            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    // Only Number gets the numeric keyboard; every other keyboard type falls back
                    // to Default.
                    var keyboard = inputKeyboardType == InputKeyboardType.Number ? Keyboard.Numeric : Keyboard.Default;
                    var result = await Application.Current.MainPage.DisplayPromptAsync(title, message,
                        AppHelper.getCurLngLbl("Ok"), AppHelper.getCurLngLbl("Cancel"),
                        initialValue: defaultText, keyboard: keyboard);
                    tcs.SetResult(result);
                }
                catch (Exception ex)
                {
                    // Passes a failure, such as a missing main page, on to the awaiting caller
                    // instead of losing it inside the async lambda.
                    tcs.SetException(ex);
                }
            });

            return tcs.Task;
        }
    }
}
