/*
 * Loads the handling units of the logistics order found by a demand lookup into a bindable list.
 * The caller sets DemandEntryResults first. The page then runs LoadHandlingUnitsCommand, or calls
 * GetOrderHandlingUnits directly, which fetches the units by the order's LogisticsId and swaps
 * them into HandlingUnitList. IsBusy guards the load and is reset on every path out of it, so a
 * later refresh can run again.
 */
using System;
using System.Threading.Tasks;
using CalroRa.Helpers;
using CalroRa.Models.DTOs;
using CalroRa.Models.Tables;
using MvvmHelpers;
using Xamarin.Forms;

namespace CalroRa.ViewModels
{
    /// <summary>
    /// A logistics order found by a demand lookup, with its handling units.
    /// </summary>
    public class OrderDetailsViewModel : BaseViewModel
    {
        /// <summary>
        /// Plain property with no change notice; it must hold the lookup result before a load,
        /// because its LogisticsId is the request key.
        /// </summary>
        public RequestSuggestedPositionDTO DemandEntryResults { get; set; }
        public ObservableRangeCollection<SYTATIAHandlingUnit> HandlingUnitList { get; }

        string customerLbl;
        public string CustomerLbl { get { return customerLbl; } set { SetProperty(ref customerLbl, value, "CustomerLbl"); } }
        string orderInfoLbl;
        public string OrderInfoLbl { get { return orderInfoLbl; } set { SetProperty(ref orderInfoLbl, value, "OrderInfoLbl"); } }

        public OrderDetailsViewModel()
        {
            HandlingUnitList = new ObservableRangeCollection<SYTATIAHandlingUnit>();
            setLabels();
        }

        Command loadHandlingUnitsCommand;
        /// <summary>
        /// Created on first read and cached, so every binding gets the same Command. The async
        /// lambda runs as a fire-and-forget action, and GetOrderHandlingUnits catches its own
        /// exceptions.
        /// </summary>
        public Command LoadHandlingUnitsCommand => loadHandlingUnitsCommand ?? (loadHandlingUnitsCommand = new Command(async () => await GetOrderHandlingUnits()));

        public async Task GetOrderHandlingUnits()
        {
            // A load requested while another is running is dropped.
            if (IsBusy)
                return;
            try
            {
                IsBusy = true;
                var handlingUnits = await App.AXLEService.GetSYTATIAHandlingUnits(DemandEntryResults.LogisticsId);
                // A null result leaves the current list untouched and shows an error toast
                // instead.
                if (handlingUnits == null)
                {
                    await ToastHelper.Error(AppHelper.getCurLngLbl("LoadingHUErrorMsg"), 2);
                    return;
                }
                // ReplaceRange swaps the whole contents in one call, so an empty result clears the
                // list.
                HandlingUnitList.ReplaceRange(handlingUnits);
            }
            catch (Exception ex)
            {
                LogHelper.Exception(ex);
            }
            finally
            {
                // In finally so the flag drops even after the early return on null or after an
                // exception.
                IsBusy = false;
            }
        }

        public void setLabels()
        {
            this.Title = AppHelper.getCurLngLbl("OrderDetails");
            this.CustomerLbl = AppHelper.getCurLngLbl("Customer");
            this.OrderInfoLbl = AppHelper.getCurLngLbl("OrderInfo");
        }
    }
}
