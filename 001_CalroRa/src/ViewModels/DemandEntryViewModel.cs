using CalroRa.Helpers;
using MvvmHelpers;

namespace CalroRa.ViewModels
{
    /// <summary>
    /// Labels of the page where a demand (licence plate or order id) is scanned or typed.
    /// </summary>
    public class DemandEntryViewModel : BaseViewModel
    {
        string demandEntryLbl;
        public string DemandEntryLbl { get { return demandEntryLbl; } set { SetProperty(ref demandEntryLbl, value, "DemandEntryLbl"); } }
        string nextLbl;
        public string NextLbl { get { return nextLbl; } set { SetProperty(ref nextLbl, value, "NextLbl"); } }

        public DemandEntryViewModel()
        {
            setLabels();
        }

        public void setLabels()
        {
            this.Title = AppHelper.getCurLngLbl("Demand");
            this.DemandEntryLbl = AppHelper.getCurLngLbl("DemandEntry");
            this.NextLbl = AppHelper.getCurLngLbl("Next");
        }
    }
}
