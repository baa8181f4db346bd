/*
 * Holds the bindable state of the sibling handling units section: a collection of handling unit
 * records and six localized column captions, the same set the child section uses. The constructor
 * builds the collection before fetching the captions, so the list is never null once construction
 * returns. setLabels may be called again after a language change; each setter goes through
 * SetProperty, which notifies only when the new text differs from the stored one.
 */
using CalroRa.Helpers;
using CalroRa.Models.DTOs;
using MvvmHelpers;

namespace CalroRa.ViewModels
{
    /// <summary>
    /// The sibling handling units section of the handling unit inquiry. The control reads the
    /// list once, so it exists from the start and is only filled later.
    /// </summary>
    public class HUInquirySiblingHandlingUnitDataCommonViewModel : BaseViewModel
    {
        /// <summary>
        /// It is read-only, so filling must happen in place on this instance, and the collection's
        /// own change notices update the control.
        /// </summary>
        public ObservableRangeCollection<HandlingUnitDTO> SiblingHandlingUnitList { get; }

        string nameLbl;
        public string NameLbl { get { return nameLbl; } set { SetProperty(ref nameLbl, value, "NameLbl"); } }
        string licensePlateLbl;
        public string LicensePlateLbl { get { return licensePlateLbl; } set { SetProperty(ref licensePlateLbl, value, "LicensePlateLbl"); } }
        string itemIdLbl;
        public string ItemIdLbl { get { return itemIdLbl; } set { SetProperty(ref itemIdLbl, value, "ItemIdLbl"); } }
        string qtyLbl;
        public string QtyLbl { get { return qtyLbl; } set { SetProperty(ref qtyLbl, value, "QtyLbl"); } }
        string logisticsOrderIdLbl;
        public string LogisticsOrderIdLbl { get { return logisticsOrderIdLbl; } set { SetProperty(ref logisticsOrderIdLbl, value, "LogisticsOrderIdLbl"); } }
        string positionLbl;
        public string PositionLbl { get { return positionLbl; } set { SetProperty(ref positionLbl, value, "PositionLbl"); } }

        public HUInquirySiblingHandlingUnitDataCommonViewModel()
        {
            SiblingHandlingUnitList = new ObservableRangeCollection<HandlingUnitDTO>();
            setLabels();
        }

        /// <summary>
        /// The keys match the child section's keys one for one, so both sections always show the
        /// same column headings.
        /// </summary>
        public void setLabels()
        {
            this.NameLbl = AppHelper.getCurLngLbl("Name");
            this.LicensePlateLbl = AppHelper.getCurLngLbl("LicensePlate");
            this.ItemIdLbl = AppHelper.getCurLngLbl("ItemId");
            this.QtyLbl = AppHelper.getCurLngLbl("Qty");
            this.LogisticsOrderIdLbl = AppHelper.getCurLngLbl("LogisticsOrderId");
            this.PositionLbl = AppHelper.getCurLngLbl("Position");
        }
    }
}
