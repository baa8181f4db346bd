/*
 * Holds the colour picker popup's title, OK and Cancel labels, read from the current language when
 * it is built, and the colour the popup last stored.
 */
using CalroRa.Helpers;
using MvvmHelpers;
using Xamarin.Forms;

namespace CalroRa.ViewModels
{
    /// <summary>
    /// Colour picker popup: its labels and the colour picked last.
    /// </summary>
    public class ColorPickerViewModel : BaseViewModel
    {
        string okLbl;
        public string OkLbl { get { return okLbl; } set { SetProperty(ref okLbl, value, "OkLbl"); } }
        string cancelLbl;
        public string CancelLbl { get { return cancelLbl; } set { SetProperty(ref cancelLbl, value, "CancelLbl"); } }

        /// <summary>
        /// Plain property with no change notification, so the popup sets and reads it directly.
        /// </summary>
        public Color SelectedColor { get; set; }

        public ColorPickerViewModel()
        {
            setLabels();
        }

        public void setLabels()
        {
            this.Title = AppHelper.getCurLngLbl("ConnThemeColor");
            this.OkLbl = AppHelper.getCurLngLbl("Ok");
            this.CancelLbl = AppHelper.getCurLngLbl("Cancel");
        }
    }
}
