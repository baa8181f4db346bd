using CalroRa.Helpers;
using MvvmHelpers;
using Xamarin.Forms;

namespace CalroRa.ViewModels
{
    /// <summary>
    /// Signature page: its labels and the toolbar commands the page builds. Both commands can run
    /// only while EnableToolbarItems is true.
    /// </summary>
    public class SignatureViewModel : BaseViewModel
    {
        public Command SaveCommand { get; set; }
        public Command CancelCommand { get; set; }

        bool enableToolbarItems;
        /// <summary>
        /// The commands are told to re-check CanExecute on every change, so the toolbar items
        /// follow this value.
        /// </summary>
        public bool EnableToolbarItems
        {
            get { return enableToolbarItems; }
            set
            {
                SetProperty(ref enableToolbarItems, value, "EnableToolbarItems");
                SaveCommand?.ChangeCanExecute();
                CancelCommand?.ChangeCanExecute();
            }
        }

        string signatureRequiredLbl;
        public string SignatureRequiredLbl { get { return signatureRequiredLbl; } set { SetProperty(ref signatureRequiredLbl, value, "SignatureRequiredLbl"); } }
        string tapToClearLbl;
        public string TapToClearLbl { get { return tapToClearLbl; } set { SetProperty(ref tapToClearLbl, value, "TapToClearLbl"); } }
        string signHereLbl;
        public string SignHereLbl { get { return signHereLbl; } set { SetProperty(ref signHereLbl, value, "SignHereLbl"); } }
        string notesLbl;
        public string NotesLbl { get { return notesLbl; } set { SetProperty(ref notesLbl, value, "NotesLbl"); } }

        public SignatureViewModel()
        {
            setLabels();
        }

        public void setLabels()
        {
            this.SignatureRequiredLbl = AppHelper.getCurLngLbl("SignatureRequired");
            this.TapToClearLbl = AppHelper.getCurLngLbl("TapToClear");
            this.SignHereLbl = AppHelper.getCurLngLbl("SignHere");
            this.NotesLbl = AppHelper.getCurLngLbl("Notes");
        }
    }
}
