/*
 * Shows one activity and its logistics lines, lets the user refresh those lines from the toolbar,
 * and offers a popup of quick navigation options. The constructor wraps the activity in a view
 * model that serves as binding context and as the source for every navigation action. Each time
 * the page appears, it clears the list selection and then reloads the logistics lines and the
 * activity behind a loading dialog. The options popup gets a button-to-action map built from the
 * activity permissions. Several of its handlers read the selected logistics line only when tapped
 * and set App.TransferOperation before opening the handling unit page.
 */
using Acr.UserDialogs;
using CalroRa.Helpers;
using CalroRa.Models.DTOs;
using static CalroRa.Models.Settings;
using CalroRa.Models.Tables;
using CalroRa.ViewModels;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;

namespace CalroRa.Pages
{
    public partial class ActivityDetailsPage : ContentPage
    {
        private ActivityDetailsViewModel VM { get; }
        private List<Position> Positions { get; set; }
        private bool Init { get; set; }

        #region initialization functions
        public ActivityDetailsPage(SYTATIAActivity activity)
        {
            InitializeComponent();
            // VM is get-only, so this single assignment fixes the view model for the page's
            // lifetime; the bound UI and the navigation lambdas below all share this instance.
            BindingContext = VM = new ActivityDetailsViewModel(activity);
            // The Refresh button reloads only the logistics lines; unlike OnAppearing, it does not
            // call reloadActivity, so activity-level data stays as last loaded.
            var ActivityLineReloadButton = ToolBarHelper.GenerateToolbarButton(AppHelper.getCurLngLbl("Refresh"), new Command(async () =>
            {
                UserDialogs.Instance.ShowLoading(AppHelper.getCurLngLbl("LoadingMsg"));
                await VM.ExecuteLoadActivityLineLogisticsLineCommand();
                UserDialogs.Instance.HideLoading();
            }), ToolBarHelper.ToolbarSide.right, true);
            ToolbarItems.Add(ActivityLineReloadButton);
            // The options map is rebuilt on every tap rather than once here, so each popup
            // reflects the permissions and view model state at that moment.
            var QuickNavigationButton = ToolBarHelper.GenerateToolbarButton(AppHelper.getCurLngLbl("Options"), new Command(async () => await Navigation.PushPopupAsync(new QuickNavigationPopup(buildQuickNavOptions(), false))), ToolBarHelper.ToolbarSide.right, true);
            ToolbarItems.Add(QuickNavigationButton);
        }
        #endregion

        #region event functions
        // Do Stuff when we show this page
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // Clearing the selection means that after returning from a pushed page the user must
            // pick a line again before Load, Unload or other line-based options will navigate.
            ActivityLineListView.SelectedItem = null;
            UserDialogs.Instance.ShowLoading(AppHelper.getCurLngLbl("LoadingMsg"));
            // Logistics lines are reloaded before the activity itself, and the loading dialog
            // covers both awaits.
            await VM.ExecuteLoadActivityLineLogisticsLineCommand();
            await VM.reloadActivity();
            UserDialogs.Instance.HideLoading();
        }
        #endregion

        #region internal functions

        /// <summary>
        /// Each key is a new Button instance, so two entries never collide as keys, even if the
        /// permission list repeats an option name.
        /// </summary>
        protected Dictionary<Button, Action> buildQuickNavOptions()
        {
            Dictionary<Button, Action> QuickNavigationList = new Dictionary<Button, Action>();
            // With no activity permissions, a fixed set of three options is offered: blind unload,
            // unload and load.
            if (Permissions.ActivityPermissions.Count == 0)
            {
                Button blindUnloadBtn = new Button();
                blindUnloadBtn.Text = AppHelper.getCurLngLbl("BlindUnload");
                blindUnloadBtn.BackgroundColor = Color.Transparent;
                Action blindUnloadAction = async () =>
                {
                    var viewModel = new BlindUnloadLOTypeViewModel();
                    viewModel.Activity = VM.Activity;
                    await Navigation.PushAsync(new BlindUnloadLOTypePage(viewModel));
                };
                QuickNavigationList.Add(blindUnloadBtn, blindUnloadAction);

                Button unloadBtn = new Button();
                unloadBtn.Text = AppHelper.getCurLngLbl("Unload");
                unloadBtn.BackgroundColor = Color.Transparent;
                Action unloadAction = async () =>
                {
                    // TransferOperation is set before the selection check, so it changes even when
                    // no line is selected and only the alert is shown.
                    App.TransferOperation = "Unload";
                    if (ActivityLineListView.SelectedItem is SYTATIAActivityLineLogisticsLine ActLine)
                    {
                        await Navigation.PushAsync(new ActivityHandlingUnitDetailsPage(VM.Activity, ActLine.Sequence));
                    }
                    else
                    {
                        await DisplayAlert(AppHelper.getCurLngLbl("Alert"), AppHelper.getCurLngLbl("ActLineNotSelectedErrorMsg"), AppHelper.getCurLngLbl("Ok"));
                    }
                };
                QuickNavigationList.Add(unloadBtn, unloadAction);

                Button loadBtn = new Button();
                loadBtn.Text = AppHelper.getCurLngLbl("Load");
                loadBtn.BackgroundColor = Color.Transparent;
                Action loadAction = async () =>
                {
                    App.TransferOperation = "Load";
                    if (ActivityLineListView.SelectedItem is SYTATIAActivityLineLogisticsLine ActLine)
                    {
                        await Navigation.PushAsync(new ActivityHandlingUnitDetailsPage(VM.Activity, ActLine.Sequence));
                    }
                    else
                    {
                        await DisplayAlert(AppHelper.getCurLngLbl("Alert"), AppHelper.getCurLngLbl("ActLineNotSelectedErrorMsg"), AppHelper.getCurLngLbl("Ok"));
                    }
                };
                QuickNavigationList.Add(loadBtn, loadAction);
            }
            else
                {
                // Each permission yields one button, labelled with the translated text of its
                // option name.
                foreach (var Permission in Permissions.ActivityPermissions)
                {
                    Button btn = new Button();
                    btn.Text = AppHelper.getCurLngLbl(Permission.MobilePermissionsOptions);
                    btn.BackgroundColor = Color.Transparent;
                    Action action;
                    // BlindUnload and Tasks open their own pages; any other option string is used
                    // directly as the transfer operation. For example, an option "Load" sets
                    // App.TransferOperation to "Load", just as the default Load button does.
                    switch (Permission.MobilePermissionsOptions)
                    {
                        case "BlindUnload":
                            action = async () =>
                            {
                                var viewModel = new BlindUnloadLOTypeViewModel();
                                viewModel.Activity = VM.Activity;
                                await Navigation.PushAsync(new BlindUnloadLOTypePage(viewModel));
                            };
                            break;
                        case "Tasks":
                            action = async () =>
                            {
                                await Navigation.PushAsync(new ActivityTasksPage(VM.Activity));
                            };
                            break;
                        default:
                            action = async () =>
                            {
                                // Permission is the foreach variable, which is fresh on each
                                // iteration, so each closure keeps the option it was built for.
                                App.TransferOperation = Permission.MobilePermissionsOptions;
                                if (ActivityLineListView.SelectedItem is SYTATIAActivityLineLogisticsLine ActLine)
                                {
                                    await Navigation.PushAsync(new ActivityHandlingUnitDetailsPage(VM.Activity, ActLine.Sequence));
                                }
                                else
                                {
                                    await DisplayAlert(AppHelper.getCurLngLbl("Alert"), AppHelper.getCurLngLbl("ActLineNotSelectedErrorMsg"), AppHelper.getCurLngLbl("Ok"));
                                }
                            };
                            break;
                    }
                    QuickNavigationList.Add(btn, action);
                }
            }

            // The collection data option is added after either branch, so it is always the last
            // entry in the map.
            Button collectionDataBtn = new Button();
            collectionDataBtn.Text = AppHelper.getCurLngLbl("CollectionData");
            collectionDataBtn.BackgroundColor = Color.Transparent;
            Action collectionDataAction = async () =>
            {
                // Line-level collection data takes precedence and is judged only by the first
                // grouped entry's list. If a line is selected and that list has items, the popup
                // opens. Otherwise, if the activity has collection data, the activity page opens.
                // If neither applies, an error toast is shown.
                if (ActivityLineListView.SelectedItem is SYTATIAActivityLineLogisticsLine ActLogisticsLine
                    && ActLogisticsLine.SYTATIAActivityLineLogisticsLineGrouped[0].CollectionDataList.Count > 0) // Activityline collectiondata
                {
                    await Navigation.PushPopupAsync(new CollectionDataPopup(VM.Activity, VM.ActivityCollectionList, ActLogisticsLine));
                }
                else if (VM.ActivityCollectionList.Count > 0) // Activity collectiondata
                {
                    await Navigation.PushAsync(new ActivityCollectionDataPage(VM.Activity, VM.ActivityCollectionList));
                }
                else
                {
                    await ToastHelper.Error(AppHelper.getCurLngLbl("NoCollectionDataErrorMsg"), 2);
                }
            };
            QuickNavigationList.Add(collectionDataBtn, collectionDataAction);
            return QuickNavigationList;
        }
        #endregion
    }
}
