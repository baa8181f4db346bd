/*
 * Loads one handling unit by its record id and exposes it to the inquiry page, together with
 * twelve localized strings that include the page title. The caller sets HandlingUnitRecId,
 * subscribes to LoadingFinished and then awaits getHandlingUnitInquiryData. That method asks the
 * service, picks the record whose id matches, and publishes it through HandlingUnit, whose setter
 * notifies bindings. Failures inside the service call are caught: the unit is cleared and the
 * error logged. The finished event fires in every case, so the page can stop waiting and check
 * HandlingUnit for null.
 */
using System;
using System.Threading.Tasks;
using CalroRa.Helpers;
using CalroRa.Models.Tables;
using MvvmHelpers;

namespace CalroRa.ViewModels
{
    /// <summary>
    /// Details of one handling unit with its children, siblings and paired activities.
    /// </summary>
    public class HandlingUnitInquiryViewModel : BaseViewModel
    {
        /// <summary>
        /// Must be set before loading, because it is both the request argument and the key that
        /// returned rows are matched against. It raises no change notice.
        /// </summary>
        public long HandlingUnitRecId { get; set; }

        /// <summary>
        /// Backing field of HandlingUnit; SetProperty skips the notice when the same record or null
        /// is assigned again.
        /// </summary>
        SYTATIAHandlingUnit handlingUnit;
        /// <summary>
        /// Null after a failed load.
        /// </summary>
        public SYTATIAHandlingUnit HandlingUnit { get { return handlingUnit; } set { SetProperty(ref handlingUnit, value, "HandlingUnit"); } }

        /// <summary>
        /// Raised after every load, found or not, possibly off the UI thread.
        /// </summary>
        public event EventHandler LoadingFinished;

        string nameLbl;
        public string NameLbl { get { return nameLbl; } set { SetProperty(ref nameLbl, value, "NameLbl"); } }
        string licensePlateLbl;
        public string LicensePlateLbl { get { return licensePlateLbl; } set { SetProperty(ref licensePlateLbl, value, "LicensePlateLbl"); } }
        string itemIdLbl;
        public string ItemIdLbl { get { return itemIdLbl; } set { SetProperty(ref itemIdLbl, value, "ItemIdLbl"); } }
        string qtyLbl;
        public string QtyLbl { get { return qtyLbl; } set { SetProperty(ref qtyLbl, value, "QtyLbl"); } }
        string objectTypeLbl;
        public string ObjectTypeLbl { get { return objectTypeLbl; } set { SetProperty(ref objectTypeLbl, value, "ObjectTypeLbl"); } }
        string parentHandlingUnitLbl;
        public string ParentHandlingUnitLbl { get { return parentHandlingUnitLbl; } set { SetProperty(ref parentHandlingUnitLbl, value, "ParentHandlingUnitLbl"); } }
        string statusAgingDateTimeLbl;
        public string StatusAgingDateTimeLbl { get { return statusAgingDateTimeLbl; } set { SetProperty(ref statusAgingDateTimeLbl, value, "StatusAgingDateTimeLbl"); } }
        string huCreatedDateTimeLbl;
        public string HUCreatedDateTimeLbl { get { return huCreatedDateTimeLbl; } set { SetProperty(ref huCreatedDateTimeLbl, value, "HUCreatedDateTimeLbl"); } }
        string logisticsOrderIdLbl;
        public string LogisticsOrderIdLbl { get { return logisticsOrderIdLbl; } set { SetProperty(ref logisticsOrderIdLbl, value, "LogisticsOrderIdLbl"); } }
        string positionLbl;
        public string PositionLbl { get { return positionLbl; } set { SetProperty(ref positionLbl, value, "PositionLbl"); } }
        string prevPositionLbl;
        public string PrevPositionLbl { get { return prevPositionLbl; } set { SetProperty(ref prevPositionLbl, value, "PrevPositionLbl"); } }

        public HandlingUnitInquiryViewModel()
        {
            setLabels();
        }

        /// <summary>
        /// Awaiting it gives the same outcome as handling LoadingFinished, since the event fires in
        /// the finally just before the task completes.
        /// </summary>
        public async Task getHandlingUnitInquiryData()
        {
            try
            {
                // Example: with HandlingUnitRecId 11 and a returned list of units 10, 11 and 12,
                // Find yields unit 11. If the list holds only 10 and 12, or the service returns
                // null, HandlingUnit becomes null, which the page cannot tell apart from a
                // failure.
                var handlingUnits = await App.AXLEService.GetSingleHandlingUnit(HandlingUnitRecId);
                // Offline or after an error the service returns the whole cached table, so the
                // unit is matched by its id.
                HandlingUnit = handlingUnits?.Find(x => x.HandlingUnit == HandlingUnitRecId);
            }
            catch (Exception ex)
            {
                // Clears a unit left from an earlier load, so a failed reload does not leave stale
                // details on screen.
                HandlingUnit = null;
                LogHelper.Exception(ex, false);
            }
            finally
            {
                // Placed in finally so it fires after a match, no match or an exception alike.
                LoadingFinished?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Twelve strings including the Title; each key is the property name without Lbl, apart
        /// from Title, which uses HandlingUnitInquiry.
        /// </summary>
        public void setLabels()
        {
            this.Title = AppHelper.getCurLngLbl("HandlingUnitInquiry");
            this.NameLbl = AppHelper.getCurLngLbl("Name");
            this.LicensePlateLbl = AppHelper.getCurLngLbl("LicensePlate");
            this.ItemIdLbl = AppHelper.getCurLngLbl("ItemId");
            this.QtyLbl = AppHelper.getCurLngLbl("Qty");
            this.ObjectTypeLbl = AppHelper.getCurLngLbl("ObjectType");
            this.ParentHandlingUnitLbl = AppHelper.getCurLngLbl("ParentHandlingUnit");
            this.StatusAgingDateTimeLbl = AppHelper.getCurLngLbl("StatusAgingDateTime");
            this.HUCreatedDateTimeLbl = AppHelper.getCurLngLbl("HUCreatedDateTime");
            this.LogisticsOrderIdLbl = AppHelper.getCurLngLbl("LogisticsOrderId");
            this.PositionLbl = AppHelper.getCurLngLbl("Position");
            this.PrevPositionLbl = AppHelper.getCurLngLbl("PrevPosition");
        }
    }
}
