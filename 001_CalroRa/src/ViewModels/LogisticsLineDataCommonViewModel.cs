/*
 * Provides the localized captions for one logistics order block: customer, origin and destination,
 * a reference number, a handling units heading, and four column headings for name, item id,
 * quantity and weight. The constructor fills each caption through setLabels. A later call re-reads
 * them for the current language and, through SetProperty, notifies only the captions whose text
 * changed. No list or record is held here, so every value shown besides these captions comes from
 * elsewhere.
 */
using CalroRa.Helpers;
using MvvmHelpers;

namespace CalroRa.ViewModels
{
    /// <summary>
    /// Header labels of one logistics order block; the control fills the data itself.
    /// </summary>
    public class LogisticsLineDataCommonViewModel : BaseViewModel
    {
        string customerLbl;
        public string CustomerLbl { get { return customerLbl; } set { SetProperty(ref customerLbl, value, "CustomerLbl"); } }
        string originLbl;
        public string OriginLbl { get { return originLbl; } set { SetProperty(ref originLbl, value, "OriginLbl"); } }
        string destinationLbl;
        public string DestinationLbl { get { return destinationLbl; } set { SetProperty(ref destinationLbl, value, "DestinationLbl"); } }
        string refNumberLbl;
        public string RefNumberLbl { get { return refNumberLbl; } set { SetProperty(ref refNumberLbl, value, "RefNumberLbl"); } }
        string handlingUnitsLbl;
        public string HandlingUnitsLbl { get { return handlingUnitsLbl; } set { SetProperty(ref handlingUnitsLbl, value, "HandlingUnitsLbl"); } }
        string nameLbl;
        public string NameLbl { get { return nameLbl; } set { SetProperty(ref nameLbl, value, "NameLbl"); } }
        string itemIdLbl;
        public string ItemIdLbl { get { return itemIdLbl; } set { SetProperty(ref itemIdLbl, value, "ItemIdLbl"); } }
        string qtyLbl;
        public string QtyLbl { get { return qtyLbl; } set { SetProperty(ref qtyLbl, value, "QtyLbl"); } }
        string weightLbl;
        public string WeightLbl { get { return weightLbl; } set { SetProperty(ref weightLbl, value, "WeightLbl"); } }

        public LogisticsLineDataCommonViewModel()
        {
            setLabels();
        }

        /// <summary>
        /// Each key equals its property name without the Lbl suffix, so a new caption needs both a
        /// property here and a key that getCurLngLbl can resolve.
        /// </summary>
        public void setLabels()
        {
            this.CustomerLbl = AppHelper.getCurLngLbl("Customer");
            this.OriginLbl = AppHelper.getCurLngLbl("Origin");
            this.DestinationLbl = AppHelper.getCurLngLbl("Destination");
            this.RefNumberLbl = AppHelper.getCurLngLbl("RefNumber");
            // HandlingUnitsLbl reads the plural HandlingUnits key, so it is a separate string from
            // the per-column captions set below it.
            this.HandlingUnitsLbl = AppHelper.getCurLngLbl("HandlingUnits");
            this.NameLbl = AppHelper.getCurLngLbl("Name");
            this.ItemIdLbl = AppHelper.getCurLngLbl("ItemId");
            this.QtyLbl = AppHelper.getCurLngLbl("Qty");
            this.WeightLbl = AppHelper.getCurLngLbl("Weight");
        }
    }
}
