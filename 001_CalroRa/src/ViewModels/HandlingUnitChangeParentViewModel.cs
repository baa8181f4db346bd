/*
 * Supplies the change-parent page with the handling unit being moved and seven localized strings,
 * the page title among them. HandlingUnit is a plain property that the caller sets before binding.
 * It raises no change notice, so replacing it later does not refresh the bound fields. The
 * constructor fills all the strings once, and setLabels can be called again to re-read them for
 * the current language.
 */
using CalroRa.Helpers;
using CalroRa.Models.DTOs;
using MvvmHelpers;

namespace CalroRa.ViewModels
{
    /// <summary>
    /// Moves HandlingUnit under another parent; the page shows the current parent and asks for the
    /// new one.
    /// </summary>
    public class HandlingUnitChangeParentViewModel : BaseViewModel
    {
        public HandlingUnitDTO HandlingUnit { get; set; }

        string currentParentLbl;
        public string CurrentParentLbl { get { return currentParentLbl; } set { SetProperty(ref currentParentLbl, value, "CurrentParentLbl"); } }
        string logisticsOrderLbl;
        public string LogisticsOrderLbl { get { return logisticsOrderLbl; } set { SetProperty(ref logisticsOrderLbl, value, "LogisticsOrderLbl"); } }
        string nameLbl;
        public string NameLbl { get { return nameLbl; } set { SetProperty(ref nameLbl, value, "NameLbl"); } }
        string licensePlateLbl;
        public string LicensePlateLbl { get { return licensePlateLbl; } set { SetProperty(ref licensePlateLbl, value, "LicensePlateLbl"); } }
        string newParentLPLbl;
        public string NewParentLPLbl { get { return newParentLPLbl; } set { SetProperty(ref newParentLPLbl, value, "NewParentLPLbl"); } }
        string saveLbl;
        public string SaveLbl { get { return saveLbl; } set { SetProperty(ref saveLbl, value, "SaveLbl"); } }

        public HandlingUnitChangeParentViewModel()
        {
            setLabels();
        }

        /// <summary>
        /// Title comes from BaseViewModel and notifies like the captions, so a repeat call also
        /// refreshes the page header.
        /// </summary>
        public void setLabels()
        {
            this.Title = AppHelper.getCurLngLbl("ChangeParent");
            this.CurrentParentLbl = AppHelper.getCurLngLbl("CurrentParent");
            // This caption reads the LogisticsOrderId key rather than a key named after the
            // property, so it shows the same text as the logistics order id captions on the
            // inquiry pages.
            this.LogisticsOrderLbl = AppHelper.getCurLngLbl("LogisticsOrderId");
            this.NameLbl = AppHelper.getCurLngLbl("Name");
            this.LicensePlateLbl = AppHelper.getCurLngLbl("LicensePlate");
            this.NewParentLPLbl = AppHelper.getCurLngLbl("NewParentLP");
            this.SaveLbl = AppHelper.getCurLngLbl("Save");
        }
    }
}
