/*
 * Holds the state of the handling unit details page: the unit, the demand lookup result of its
 * order, a flag enabling the entry fields, two colors, and nine localized strings that include the
 * title. Every property goes through SetProperty, so assigning a different unit or lookup result
 * rebinds the page without rebuilding it. Nothing in this class sets the flag or the colors. They
 * keep false and the default Color until the page assigns them, and the constructor fills only the
 * strings.
 */
using CalroRa.Helpers;
using CalroRa.Models.DTOs;
using MvvmHelpers;
using Xamarin.Forms;

namespace CalroRa.ViewModels
{
    /// <summary>
    /// A handling unit of a logistics order. A null HandlingUnit means a new unit is being
    /// entered; the page replaces both objects after a save.
    /// </summary>
    public class OrderHandlingUnitDetailsViewModel : BaseViewModel
    {
        /// <summary>
        /// SetProperty compares with the default equality comparer, so assigning the same object
        /// again raises no change notice.
        /// </summary>
        HandlingUnitDTO handlingUnit;
        public HandlingUnitDTO HandlingUnit { get { return handlingUnit; } set { SetProperty(ref handlingUnit, value, "HandlingUnit"); } }
        /// <summary>
        /// It carries the order-level data the page shows above the unit fields, such as customer
        /// and order info.
        /// </summary>
        RequestSuggestedPositionDTO demandEntryResults;
        public RequestSuggestedPositionDTO DemandEntryResults { get { return demandEntryResults; } set { SetProperty(ref demandEntryResults, value, "DemandEntryResults"); } }

        /// <summary>
        /// Starts false; the entry fields stay disabled until the page turns this on, for example
        /// when entering a new unit.
        /// </summary>
        bool handlingUnitFieldsEnabled;
        public bool HandlingUnitFieldsEnabled { get { return handlingUnitFieldsEnabled; } set { SetProperty(ref handlingUnitFieldsEnabled, value, "HandlingUnitFieldsEnabled"); } }
        /// <summary>
        /// Both colors start as default(Color) and are meant to be set together with the enable
        /// flag.
        /// </summary>
        Color textColor;
        public Color TextColor { get { return textColor; } set { SetProperty(ref textColor, value, "TextColor"); } }
        Color buttonColor;
        public Color ButtonColor { get { return buttonColor; } set { SetProperty(ref buttonColor, value, "ButtonColor"); } }

        string customerLbl;
        public string CustomerLbl { get { return customerLbl; } set { SetProperty(ref customerLbl, value, "CustomerLbl"); } }
        string orderInfoLbl;
        public string OrderInfoLbl { get { return orderInfoLbl; } set { SetProperty(ref orderInfoLbl, value, "OrderInfoLbl"); } }
        string enterLPNLbl;
        public string EnterLPNLbl { get { return enterLPNLbl; } set { SetProperty(ref enterLPNLbl, value, "EnterLPNLbl"); } }
        string enterNameLbl;
        public string EnterNameLbl { get { return enterNameLbl; } set { SetProperty(ref enterNameLbl, value, "EnterNameLbl"); } }
        string enterItemIdLbl;
        public string EnterItemIdLbl { get { return enterItemIdLbl; } set { SetProperty(ref enterItemIdLbl, value, "EnterItemIdLbl"); } }
        string enterQtyLbl;
        public string EnterQtyLbl { get { return enterQtyLbl; } set { SetProperty(ref enterQtyLbl, value, "EnterQtyLbl"); } }
        string enterUOMLbl;
        public string EnterUOMLbl { get { return enterUOMLbl; } set { SetProperty(ref enterUOMLbl, value, "EnterUOMLbl"); } }
        string saveLbl;
        public string SaveLbl { get { return saveLbl; } set { SetProperty(ref saveLbl, value, "SaveLbl"); } }

        public OrderHandlingUnitDetailsViewModel()
        {
            setLabels();
        }

        /// <summary>
        /// The entry captions use their own Enter keys (EnterLPN, EnterName, EnterItemId, EnterQty,
        /// EnterUOM) instead of the plain Name or ItemId keys used on the inquiry pages.
        /// </summary>
        public void setLabels()
        {
            this.Title = AppHelper.getCurLngLbl("HUDetails");
            this.CustomerLbl = AppHelper.getCurLngLbl("Customer");
            this.OrderInfoLbl = AppHelper.getCurLngLbl("OrderInfo");
            this.EnterLPNLbl = AppHelper.getCurLngLbl("EnterLPN");
            this.EnterNameLbl = AppHelper.getCurLngLbl("EnterName");
            this.EnterItemIdLbl = AppHelper.getCurLngLbl("EnterItemId");
            this.EnterQtyLbl = AppHelper.getCurLngLbl("EnterQty");
            this.EnterUOMLbl = AppHelper.getCurLngLbl("EnterUOM");
            this.SaveLbl = AppHelper.getCurLngLbl("Save");
        }
    }
}
