/*
 * Loads the tags applied to one handling unit for display, along with the labels of the page that
 * shows them. A load runs through LoadAppliedTagsCommand, which fetches the tags from
 * App.AXLEService by the unit's HandlingUnitRecId and puts them in AppliedTagData. IsBusy both
 * guards the load and marks it as running. HandlingUnit must be set before a load, because its
 * record id is read. The labels are read once in the constructor.
 */
using System;
using System.Threading.Tasks;
using CalroRa.Helpers;
using CalroRa.Models.DTOs;
using MvvmHelpers;
using Xamarin.Forms;

namespace CalroRa.ViewModels
{
    /// <summary>
    /// The tags (damage and the like) applied to HandlingUnit, with its order's addresses.
    /// </summary>
    public class TagStackViewModel : BaseViewModel
    {
        public HandlingUnitDTO HandlingUnit { get; set; }
        public RequestSuggestedPositionDTO DemandEntryResults { get; set; }
        /// <summary>
        /// Created once in the constructor and never replaced; loads only change its contents, so a
        /// page bound to it keeps the same instance.
        /// </summary>
        public ObservableRangeCollection<SYTATIATagStackDTO> AppliedTagData { get; }

        string customerLbl;
        public string CustomerLbl { get { return customerLbl; } set { SetProperty(ref customerLbl, value, "CustomerLbl"); } }
        string orderLbl;
        public string OrderLbl { get { return orderLbl; } set { SetProperty(ref orderLbl, value, "OrderLbl"); } }
        string originLbl;
        public string OriginLbl { get { return originLbl; } set { SetProperty(ref originLbl, value, "OriginLbl"); } }
        string destinationLbl;
        public string DestinationLbl { get { return destinationLbl; } set { SetProperty(ref destinationLbl, value, "DestinationLbl"); } }
        string tagIdLbl;
        public string TagIdLbl { get { return tagIdLbl; } set { SetProperty(ref tagIdLbl, value, "TagIdLbl"); } }
        string tagTypeLbl;
        public string TagTypeLbl { get { return tagTypeLbl; } set { SetProperty(ref tagTypeLbl, value, "TagTypeLbl"); } }
        string notesLbl;
        public string NotesLbl { get { return notesLbl; } set { SetProperty(ref notesLbl, value, "NotesLbl"); } }

        public TagStackViewModel()
        {
            AppliedTagData = new ObservableRangeCollection<SYTATIATagStackDTO>();
            setLabels();
        }

        Command loadAppliedTagsCommand;
        /// <summary>
        /// The command is built on first read and reused after that, so every binding gets the same
        /// Command object.
        /// </summary>
        public Command LoadAppliedTagsCommand => loadAppliedTagsCommand ?? (loadAppliedTagsCommand = new Command(async () => await ExecuteLoadAppliedTagsCommand()));

        public async Task ExecuteLoadAppliedTagsCommand()
        {
            // A load requested while another is running is dropped.
            if (IsBusy)
                return;
            try
            {
                // Set inside the try so the finally clears it even when the service call throws.
                IsBusy = true;
                var tags = await App.AXLEService.GetTagStackData(HandlingUnit.HandlingUnitRecId);
                // Null means offline or a failed call; the list keeps what it shows.
                if (tags == null)
                {
                    await ToastHelper.Error(AppHelper.getCurLngLbl("LoadingTagsErrorMsg"), 2);
                    return;
                }
                // Replaces the whole list with the result, so an empty result empties the shown
                // list.
                AppliedTagData.ReplaceRange(tags);
            }
            catch (Exception ex)
            {
                // Exceptions are only logged; unlike the null result, they show the user no toast.
                LogHelper.Exception(ex);
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Public, so it can be called again to re-read every label; each setter notifies the bound
        /// page.
        /// </summary>
        public void setLabels()
        {
            this.CustomerLbl = AppHelper.getCurLngLbl("Customer");
            // This label uses the key "LogisticsOrderId", not one named after the label.
            this.OrderLbl = AppHelper.getCurLngLbl("LogisticsOrderId");
            this.OriginLbl = AppHelper.getCurLngLbl("Origin");
            this.DestinationLbl = AppHelper.getCurLngLbl("Destination");
            this.TagIdLbl = AppHelper.getCurLngLbl("TagId");
            this.TagTypeLbl = AppHelper.getCurLngLbl("TagType");
            this.NotesLbl = AppHelper.getCurLngLbl("Notes");
        }
    }
}
