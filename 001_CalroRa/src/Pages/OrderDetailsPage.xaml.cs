/*
 * Shows an order's handling units and lets the user open, add or print them. Each time the page
 * appears, the view model reloads the units. The Options toolbar button opens a popup built from a
 * map of buttons to actions. Picking a list item copies the unit into a DTO and opens the detail
 * page with a new view model that shares this order's DemandEntryResults.
 */
using System;
using System.Collections.Generic;
using CalroRa.Helpers;
using CalroRa.Models.DTOs;
using CalroRa.Models.Tables;
using static CalroRa.Models.Settings;
using CalroRa.ViewModels;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Runtime.CompilerServices;

namespace CalroRa.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OrderDetailsPage : ContentPage
    {
        /// <summary>
        /// Set once in the constructor to the same object as BindingContext; every handler below
        /// reads DemandEntryResults from it.
        /// </summary>
        private OrderDetailsViewModel VM { get; }

        public OrderDetailsPage(OrderDetailsViewModel orderDetailsViewModel)
        {
            InitializeComponent();

            // The command calls buildQuickNavOptions on every tap, so the print permission is
            // checked again each time the popup opens.
            var optionsButton = ToolBarHelper.GenerateToolbarButton(AppHelper.getCurLngLbl("Options"), new Command(async () =>
            {
                await Navigation.PushPopupAsync(new QuickNavigationPopup(buildQuickNavOptions()));
            }), ToolBarHelper.ToolbarSide.right);


            ToolbarItems.Add(optionsButton);

            // Assigned after the toolbar is built; this is fine because the command reads VM only
            // when it runs.
            BindingContext = VM = orderDetailsViewModel;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // Runs on every appearance, including coming back from the detail page, so the list is
            // refreshed after a unit is added or edited.
            await VM.GetOrderHandlingUnits();
        }

        /// <summary>
        /// Maps each popup button to the action it runs. The add button is always present; the
        /// print button is added only when PrintEnabled returns true.
        /// </summary>
        protected Dictionary<Button, Action> buildQuickNavOptions()
        {
            var buttonActionDictionary = new Dictionary<Button, Action>();

            var addHandlingUntiButton = new Button()
            {
                Text = AppHelper.getCurLngLbl("AddHU"),
                BackgroundColor = Color.Transparent
            };

            Action addHandlingUnitAction = async () =>
            {
                var orderHandlingUnitDetailViewModel = new OrderHandlingUnitDetailsViewModel();
                // HandlingUnit is left unset here, unlike in OnItemSelected, so the detail page
                // gets only the order's DemandEntryResults.
                orderHandlingUnitDetailViewModel.DemandEntryResults = VM.DemandEntryResults;

                await Navigation.PushAsync(new OrderHandlingUnitDetailsPage(orderHandlingUnitDetailViewModel));
            };

            buttonActionDictionary.Add(addHandlingUntiButton, addHandlingUnitAction);

            if (Permissions.PrintEnabled())
            {
                var printLPNButton = new Button()
                {
                    Text = AppHelper.getCurLngLbl("Print"),
                    BackgroundColor = Color.Transparent
                };


                Action printLPNAction = async () =>
                {

                    // Prints labels for the order identified by LogisticsTableRefRecId; an error
                    // result is shown as an info toast, not thrown.
                    var printResult = await App.AXLEService.printLogisticsOrderHandlingUnitLabel(VM.DemandEntryResults.LogisticsTableRefRecId);

                    if (!printResult.HasError)
                    {
                        await ToastHelper.Success(AppHelper.getCurLngLbl("HULblPrintSuccessMsg"));
                    }
                    else
                    {
                        await ToastHelper.Info(AppHelper.getCurLngLbl("HULblPrintErrorMsg"));
                    }
                };

                buttonActionDictionary.Add(printLPNButton, printLPNAction);
            }

            return buttonActionDictionary;
        }

        public async void OnItemSelected(object sender, SelectedItemChangedEventArgs arg)
        {
            // SelectedItem is null when the selection is cleared, and the cast also gives null for
            // any item that is not an SYTATIAHandlingUnit.
            var handlingUnit = arg.SelectedItem as SYTATIAHandlingUnit;

            // Disabled before the null check so no further selection is taken while this handler
            // awaits; both branches turn it back on.
            HUListView.IsEnabled = false;

            if (handlingUnit != null)
            {
                // Copies the selected row into a DTO, renaming fields such as WHSLicensePlateId to
                // LicensePlateId and HandlingUnit to HandlingUnitRecId.
                var handlingUnitDTO = new HandlingUnitDTO
                {
                    Name = handlingUnit.Name,
                    LicensePlateId = handlingUnit.WHSLicensePlateId,
                    ItemId = handlingUnit.ItemId,
                    Qty = handlingUnit.Qty,
                    HandlingUnitRecId = handlingUnit.HandlingUnit,
                    LogisticsOrderId = handlingUnit.SYTATIALogisticsTable_SYTATIALogisticsId,
                    LogisticsTableRecId = handlingUnit.LogisticsTable,
                    ParentHandlingUnitName = handlingUnit.SYTATIAParentHandlingUnit_Name,
                    ParentHandlingUnitLicensePlateId = handlingUnit.SYTATIAParentHandlingUnit_WHSLicensePlateId
                };

                var orderHandlingUnitDetailViewModel = new OrderHandlingUnitDetailsViewModel();

                orderHandlingUnitDetailViewModel.HandlingUnit = handlingUnitDTO;
                orderHandlingUnitDetailViewModel.DemandEntryResults = VM.DemandEntryResults;

                await Navigation.PushAsync(new OrderHandlingUnitDetailsPage(orderHandlingUnitDetailViewModel));
                // Re-enabled only after PushAsync has completed.
                HUListView.IsEnabled = true;

            }
            else
            {
                // Re-enabled before the toast is awaited, so the list is usable while the message
                // shows.
                HUListView.IsEnabled = true;
                await ToastHelper.Info(AppHelper.getCurLngLbl("HUNotSelectedErrorMsg"));
            }
        }
    }
}
