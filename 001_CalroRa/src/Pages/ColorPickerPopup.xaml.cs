/*
 * A popup page for picking a color: each picked color is stored in one view model that also serves
 * as the binding context. OK closes the popup and then passes that color to an optional callback,
 * while Cancel only closes it.
 */
using CalroRa.ViewModels;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalroRa.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ColorPickerPopup : PopupPage
    {
        public ColorPickerViewModel VM { get; set; }

        public delegate void SelectedColorCallbackDelegate(Color selectedColor);
        public SelectedColorCallbackDelegate SelectedColorCallbackMethod { get; set; }

        public ColorPickerPopup()
        {
            InitializeComponent();
            // One instance is both the binding source and what the handlers write to.
            BindingContext = VM = new ColorPickerViewModel();
        }
        private void OnPickedColorChanged(object sender, Color colorPicked)
        {
            VM.SelectedColor = colorPicked;
        }

        private async void OnCloseOk(object sender, System.EventArgs e)
        {
            await Navigation.PopPopupAsync();
            // Runs only after the pop is awaited, and is skipped when no callback was set.
            SelectedColorCallbackMethod?.Invoke(VM.SelectedColor);
        }
        private async void OnCloseCancel(object sender, System.EventArgs e)
        {
            await Navigation.PopPopupAsync();
        }
    }
}
