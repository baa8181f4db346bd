/*
 * Holds the popup's selection prompt and cancel text; the constructor fills both through
 * setLabels, and each setter raises a change notice so bound views update.
 */
using CalroRa.Helpers;
using MvvmHelpers;

namespace CalroRa.ViewModels
{
    /// <summary>
    /// Labels of the popup that picks the activity or a stop for data collection.
    /// </summary>
    public class CollectionDataPopupViewModel : BaseViewModel
    {
        string collectionDataSelLbl;
        public string CollectionDataSelLbl { get { return collectionDataSelLbl; } set { SetProperty(ref collectionDataSelLbl, value, "CollectionDataSelLbl"); } }
        string cancelLbl;
        public string CancelLbl { get { return cancelLbl; } set { SetProperty(ref cancelLbl, value, "CancelLbl"); } }

        public CollectionDataPopupViewModel()
        {
            setLabels();
        }

        /// <summary>
        /// Calling it again re-reads both keys, so bound text follows whatever getCurLngLbl returns
        /// then.
        /// </summary>
        public void setLabels()
        {
            this.CollectionDataSelLbl = AppHelper.getCurLngLbl("CollectionDataSel");
            this.CancelLbl = AppHelper.getCurLngLbl("Cancel");
        }
    }
}
