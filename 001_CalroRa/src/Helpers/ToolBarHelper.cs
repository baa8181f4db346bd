using System.Windows.Input;
using Xamarin.Forms;

namespace CalroRa.Helpers
{
    /// <summary>
    /// Builds the toolbar items of the pages.
    /// </summary>
    public static class ToolBarHelper
    {
        /// <summary>
        /// Where an item goes: left items (Close, Cancel) come first.
        /// </summary>
        public enum ToolbarSide
        {
            left,
            right
        }

        /// <summary>
        /// A primary toolbar item running command. Items are ordered by Priority: left ones
        /// first, then right ones with priority, then the other right ones.
        /// </summary>
        public static ToolbarItem GenerateToolbarButton(string text, ICommand command, ToolbarSide side = ToolbarSide.right, bool priority = false)
        {
            return new ToolbarItem
            {
                Text = text,
                Command = command,
                Order = ToolbarItemOrder.Primary,
                Priority = side == ToolbarSide.left ? 0 : (priority ? 1 : 2)
            };
        }

        /// <summary>
        /// Adds a Cancel item that closes the page, which is shown modally.
        /// </summary>
        public static void AddCancelButton(Page page)
        {
            page.ToolbarItems.Add(GenerateToolbarButton(AppHelper.getCurLngLbl("Cancel"),
                new Command(async () => await page.Navigation.PopModalAsync()), ToolbarSide.left, true));
        }
    }
}
