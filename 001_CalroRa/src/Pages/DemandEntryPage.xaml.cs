/*
 * Takes a demand code, typed into the DemandEntry field or read by the barcode scanner, sends it
 * to App.AXLEService.requestSuggestedPosition, and opens a page that depends on the response. The
 * Next button and the scan result both end in ProcessHandlingUnit, which reads the code from
 * DemandEntry.Text, so that field is the state they share. An error response clears the field and
 * shows its message. A non-order response opens the handling-unit details page, and an order opens
 * the order details page. Each time the page appears, the field is cleared and focused again for
 * the next entry.
 */
using System;
using System.Threading.Tasks;
using CalroRa.Helpers;
using CalroRa.Models;
using CalroRa.Models.DTOs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZXing.Net.Mobile.Forms;
using Acr.UserDialogs;
using CalroRa.ViewModels;
using CalroRa.Pages;
using Rg.Plugins.Popup.Extensions;

namespace CalroRa.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DemandEntryPage : ContentPage
    {
        #region init

        /// <summary>
        /// Created once in the constructor and also set as the binding context.
        /// </summary>
        DemandEntryViewModel VM { get; set; }

        public DemandEntryPage()
        {
            InitializeComponent();
            // The localized Options toolbar button opens QuickNavigationPopup as an animated popup
            // over this page.
            var toolbarItem = ToolBarHelper.GenerateToolbarButton(AppHelper.getCurLngLbl("Options"), new Command(async () =>
            {
                await Navigation.PushPopupAsync(new QuickNavigationPopup(), true);
            }));
            ToolbarItems.Add(toolbarItem);
            BindingContext = VM = new DemandEntryViewModel();            
        }
        #endregion

        #region methods
        async void NextClicked(object sender, EventArgs e)
        {
            // A null or empty entry shows a localized prompt and does not call the service.
            if (DemandEntry.Text != null && DemandEntry.Text != "")
            {
                await ProcessHandlingUnit();
            }
            else
            {
                await ToastHelper.Info(AppHelper.getCurLngLbl("DemandEntry"), 2);
            }
        }

        public async Task ProcessHandlingUnit()
        {
            // Only the error branch sets this, so the toast after HideLoading appears only on
            // failure.
            var errorMsg = "";
            UserDialogs.Instance.ShowLoading(AppHelper.getCurLngLbl("VerifyingDemandMsg"));
            var response = await App.AXLEService.requestSuggestedPosition(DemandEntry.Text);
            if (response.HasError)
            {
                // Clearing the field lets the user type or scan a new code right away.
                DemandEntry.Text = "";
                errorMsg = response.SYTATIAMessage;
            }
            else if (!response.IsOrder)
            {
                var OHUDVM = new OrderHandlingUnitDetailsViewModel();
                // The license plate is the entered code itself, and every other field is copied
                // from the response.
                HandlingUnitDTO tempHU = new HandlingUnitDTO
                {
                    Name = response.HandlingUnitName,
                    LicensePlateId = DemandEntry.Text,
                    ItemId = response.HandlingUnitItemId,
                    Qty = response.HandlingUnitQty,
                    UnitOfMeasure = response.HandlingUnitUOM,
                    LogisticsOrderId = response.LogisticsId,
                    LogisticsTableRecId = response.LogisticsTableRefRecId,
                    HandlingUnitTableId = response.HandlingUnitTableId,
                    HandlingUnitRecId = response.HandlingUnitRecId,
                    ParentHandlingUnitName = response.HandlingUnitParentName,
                    ParentHandlingUnitLicensePlateId = response.HandlingUnitParentLicensePlateId
                };

                OHUDVM.HandlingUnit = tempHU;

                // The whole response is passed along as well as the DTO built from it.
                OHUDVM.DemandEntryResults = response;

                await Navigation.PushAsync(new OrderHandlingUnitDetailsPage(OHUDVM));
            }
            else
            {
                var ODVM = new OrderDetailsViewModel();
                ODVM.DemandEntryResults = response;
                await Navigation.PushAsync(new OrderDetailsPage(ODVM));
            }
            UserDialogs.Instance.HideLoading();
            if (!String.IsNullOrEmpty(errorMsg))
            {
                await ToastHelper.Info(errorMsg, 2);
            }
        }
        #endregion
        #region barscan
        private async void DemandEntryTapped(object sender, EventArgs e)
        {
            var scanPage = new ZXingScannerPage();
            await Navigation.PushAsync(scanPage);
            // Scanning stops first, and the page work then runs on the main thread because it
            // changes the UI.
            scanPage.OnScanResult += (result) =>
            {
                // Stop scanning  
                scanPage.IsScanning = false;
                Device.BeginInvokeOnMainThread(async () =>
                {
                    // Pop the page and show the result
                    await Navigation.PopAsync();
                    // The text must be set before ProcessHandlingUnit runs, because that method
                    // reads the code from this field.
                    DemandEntry.Text = result.Text;
                    await ProcessHandlingUnit();
                });
            };

        }
        #endregion

        #region other
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // This runs whenever the page shows again, such as after a details page is popped, so
            // stale input is removed.
            DemandEntry.Text = "";
            // The focus call is posted to the main thread from a background task, so it runs after
            // OnAppearing has gone on.
            await Task.Run(() =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    DemandEntry.Focus();
                });
            });
        }
        #endregion
    }

}
