/*
 * Pairs a text string with a parameterless Action; both start null.
 */
using System;
using Xamarin.Forms;
namespace CalroRa.Controls
{
    public class QuickNavigationOption
    {
        public string Text { get; set; }
        public Action TapAction { get; set; }
    }
}
