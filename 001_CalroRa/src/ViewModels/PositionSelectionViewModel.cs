/*
 * Drives the move of selected handling units to a position. It holds the unit being moved, its
 * suggested position data, the list of selected units and a permission record. It also holds
 * bindable fields for the suggested position, the verification input and the unit's next activity
 * and sequence. Replacing EnteredDemand with another unit starts LoadHandlingUnitNextActivityData,
 * which asks the server for that unit's next activity and falls back to the values carried on the
 * unit. Fourteen localized captions are filled by the constructor and can be refreshed through
 * setLabels.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CalroRa.Helpers;
using CalroRa.Models;
using CalroRa.Models.DTOs;
using MvvmHelpers;

namespace CalroRa.ViewModels
{
    /// <summary>
    /// Moves the selected handling units, one at a time, to a position or asset. EnteredDemand is
    /// the unit being moved and ExternalDeviceDTO its suggested position data; the page replaces
    /// both when it moves on to the next unit.
    /// </summary>
    public class PositionSelectionViewModel : BaseViewModel
    {
        /// <summary>
        /// Notifies on change, so swapping in the next unit's position data refreshes the bound
        /// fields.
        /// </summary>
        RequestSuggestedPositionDTO externalDeviceDTO;
        public RequestSuggestedPositionDTO ExternalDeviceDTO { get { return externalDeviceDTO; } set { SetProperty(ref externalDeviceDTO, value, "ExternalDeviceDTO"); } }
        HandlingUnitDTO enteredDemand;
        /// <summary>
        /// A unit that replaces the one shown loads its own next activity; the page loads the first one's.
        /// </summary>
        public HandlingUnitDTO EnteredDemand
        {
            get { return enteredDemand; }
            set
            {
                // Captured before SetProperty overwrites the field; the old value decides whether
                // this assignment is a replacement.
                var shown = enteredDemand;
                // Example: null to unit A returns true, but shown is null, so nothing loads. A to
                // B loads B's next activity, and B to B again returns false, so nothing happens.
                // Clearing B to null also starts a load, which throws on the null unit inside its
                // try and is only logged.
                if (SetProperty(ref enteredDemand, value, "EnteredDemand") && shown != null)
                {
                    // The task is discarded and the setter returns before the server answers. The
                    // method catches every exception in its body, so the discarded task does not
                    // fault.
                    _ = LoadHandlingUnitNextActivityData();
                }
            }
        }
        /// <summary>
        /// Plain properties with no change notices, so assigning them after binding does not
        /// refresh the page.
        /// </summary>
        public List<HandlingUnitDTO> SelectedHandlingUnits { get; set; }
        public SYTATIAMobilePermissionDTO Permission { get; set; }

        string suggestedPosition;
        /// <summary>
        /// No code here sets SuggestedPosition or PositionVerification; both start null and take
        /// whatever the page or the binding writes.
        /// </summary>
        public string SuggestedPosition { get { return suggestedPosition; } set { SetProperty(ref suggestedPosition, value, "SuggestedPosition"); } }
        string positionVerification;
        public string PositionVerification { get { return positionVerification; } set { SetProperty(ref positionVerification, value, "PositionVerification"); } }
        string demandNextActivity;
        public string DemandNextActivity { get { return demandNextActivity; } set { SetProperty(ref demandNextActivity, value, "DemandNextActivity"); } }
        int demandNextSequence;
        /// <summary>
        /// An int, so it shows 0 until a load or the fallback assigns a sequence.
        /// </summary>
        public int DemandNextSequence { get { return demandNextSequence; } set { SetProperty(ref demandNextSequence, value, "DemandNextSequence"); } }

        string customerLbl;
        public string CustomerLbl { get { return customerLbl; } set { SetProperty(ref customerLbl, value, "CustomerLbl"); } }
        string destinationLbl;
        public string DestinationLbl { get { return destinationLbl; } set { SetProperty(ref destinationLbl, value, "DestinationLbl"); } }
        string detailsLbl;
        public string DetailsLbl { get { return detailsLbl; } set { SetProperty(ref detailsLbl, value, "DetailsLbl"); } }
        string nameLbl;
        public string NameLbl { get { return nameLbl; } set { SetProperty(ref nameLbl, value, "NameLbl"); } }
        string activityLbl;
        public string ActivityLbl { get { return activityLbl; } set { SetProperty(ref activityLbl, value, "ActivityLbl"); } }
        string nextActivityLbl;
        public string NextActivityLbl { get { return nextActivityLbl; } set { SetProperty(ref nextActivityLbl, value, "NextActivityLbl"); } }
        string itemIdLbl;
        public string ItemIdLbl { get { return itemIdLbl; } set { SetProperty(ref itemIdLbl, value, "ItemIdLbl"); } }
        string qtyLbl;
        public string QtyLbl { get { return qtyLbl; } set { SetProperty(ref qtyLbl, value, "QtyLbl"); } }
        string nextSequenceLbl;
        public string NextSequenceLbl { get { return nextSequenceLbl; } set { SetProperty(ref nextSequenceLbl, value, "NextSequenceLbl"); } }
        string positionLbl;
        public string PositionLbl { get { return positionLbl; } set { SetProperty(ref positionLbl, value, "PositionLbl"); } }
        string scanHULbl;
        public string ScanHULbl { get { return scanHULbl; } set { SetProperty(ref scanHULbl, value, "ScanHULbl"); } }
        string scanPosLbl;
        public string ScanPosLbl { get { return scanPosLbl; } set { SetProperty(ref scanPosLbl, value, "ScanPosLbl"); } }
        string posVerifLbl;
        public string PosVerifLbl { get { return posVerifLbl; } set { SetProperty(ref posVerifLbl, value, "PosVerifLbl"); } }
        string okLbl;
        public string OkLbl { get { return okLbl; } set { SetProperty(ref okLbl, value, "OkLbl"); } }

        public PositionSelectionViewModel()
        {
            setLabels();
        }

        /// <summary>
        /// Asks the server for the next activity of EnteredDemand. When that fails, the values
        /// that came with the unit's activity line are shown.
        /// </summary>
        public async Task LoadHandlingUnitNextActivityData()
        {
            // Sets DemandNextActivity and DemandNextSequence as a pair; a unit must be entered
            // before calling.
            try
            {
                // The request combines the unit's license plate and logistics table id with the
                // worker's active facility from Settings.
                var nextActivity = await App.AXLEService.retrieveDemandNextActivity(EnteredDemand.LicensePlateId, EnteredDemand.LogisticsTableRecId, Settings.ActiveWorkerFacility);
                // On a reported error, the next activity and sequence that came with the unit
                // itself are shown, so the fields are filled either way.
                if (nextActivity.HasError)
                {
                    DemandNextActivity = EnteredDemand.HandlingUnitNextActivity;
                    DemandNextSequence = EnteredDemand.HandlingUnitNextSequence;
                }
                else
                {
                    DemandNextActivity = nextActivity.HandlingUnitNextActivityId;
                    DemandNextSequence = nextActivity.HandlingUnitNextSequence;
                }
            }
            catch (Exception ex)
            {
                // After an exception, neither field changes, so values from the previous unit or
                // an earlier load stay on screen.
                LogHelper.Exception(ex, false);
            }
        }

        /// <summary>
        /// Fourteen captions, no Title; each key is the property name without Lbl except the
        /// abbreviated ScanHU, ScanPos and PosVerif, which keep their short forms.
        /// </summary>
        public void setLabels()
        {
            this.CustomerLbl = AppHelper.getCurLngLbl("Customer");
            this.DestinationLbl = AppHelper.getCurLngLbl("Destination");
            this.DetailsLbl = AppHelper.getCurLngLbl("Details");
            this.NameLbl = AppHelper.getCurLngLbl("Name");
            this.ActivityLbl = AppHelper.getCurLngLbl("Activity");
            this.NextActivityLbl = AppHelper.getCurLngLbl("NextActivity");
            this.ItemIdLbl = AppHelper.getCurLngLbl("ItemId");
            this.QtyLbl = AppHelper.getCurLngLbl("Qty");
            this.NextSequenceLbl = AppHelper.getCurLngLbl("NextSequence");
            this.PositionLbl = AppHelper.getCurLngLbl("Position");
            this.ScanHULbl = AppHelper.getCurLngLbl("ScanHU");
            this.ScanPosLbl = AppHelper.getCurLngLbl("ScanPos");
            this.PosVerifLbl = AppHelper.getCurLngLbl("PosVerif");
            this.OkLbl = AppHelper.getCurLngLbl("Ok");
        }
    }
}
