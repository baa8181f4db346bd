/*
 * Shows a handling unit inquiry as three collapsible accordion sections: child handling units,
 * sibling handling units and paired activities. Each section wraps a list view that has its own
 * view model. The constructor builds the sections and subscribes to the page view model's
 * LoadingFinished event, and OnAppearing then starts the data load. When loading finishes, each
 * non-empty list is copied into its section's view model and that section's expanded height grows
 * to fit; if no handling unit came back, a toast is shown instead.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CalroRa.ViewModels;
using CalroRa.Helpers;
using CalroRa.Controls;
using System.Collections.Generic;

namespace CalroRa.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HandlingUnitInquiry : ContentPage
    {
        public HandlingUnitInquiryViewModel VM { get; set; }
        public View PairedActivitiesView { get; set; }
        public View ChildHUView { get; set; }
        public View SiblingHUView { get; set; }
        /// <summary>
        /// The loading handler casts each node's BindingContext to AccordionNodeViewModel, so these
        /// nodes must carry that binding context or the cast yields null and the height assignment
        /// throws.
        /// </summary>
        public StackLayout PairedActivitiesACNode { get; set; }
        public StackLayout ChildHUACNode { get; set; }
        public StackLayout SiblingHUACNode { get; set; }

        public HandlingUnitInquiry(HandlingUnitInquiryViewModel handlingUnitInquiryViewModel)
        {
            InitializeComponent();

            // The page and its bindings share one view model instance, so values the load writes
            // to VM are what the XAML bindings see.
            BindingContext = VM = handlingUnitInquiryViewModel;

            // Subscribed before any load starts, because the load is only triggered from
            // OnAppearing, after construction.
            VM.LoadingFinished += HUI_LoadingFinished;

            buildHUInquiryLayout();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // Runs on every appearance, so navigating back to this page loads the data again.
            await VM.getHandlingUnitInquiryData();
        }

        private void HUI_LoadingFinished(object sender, EventArgs e)
        {
            if (VM.HandlingUnit != null)
            {
                // ReplaceRange drops the rows of an earlier load, so each LoadingFinished raised on
                // this page shows the rows once.
                Device.BeginInvokeOnMainThread(() =>
                {
                    // Each list is read without a null check, so a null list throws here. An empty
                    // list skips its block entirely, which means that section keeps the rows and
                    // height from any earlier load.
                    if (VM.HandlingUnit.PairedActivitiesList.Count > 0)
                    {
                        (PairedActivitiesACNode.BindingContext as AccordionNodeViewModel).expandedContentHeight = 250 + AppHelper.GetActivityListViewHeight(VM.HandlingUnit.PairedActivitiesList.Count);
                        (PairedActivitiesView.BindingContext as HUInquiryPairedActivitiesDataCommonViewModel).PairedActivityList.ReplaceRange(VM.HandlingUnit.PairedActivitiesList);
                    }
                    if (VM.HandlingUnit.ChildHandlingUnitList.Count > 0)
                    {
                        (ChildHUACNode.BindingContext as AccordionNodeViewModel).expandedContentHeight = 250 + AppHelper.GetHandlingUnitsListViewHeight(VM.HandlingUnit.ChildHandlingUnitList.Count);
                        (ChildHUView.BindingContext as HUInquiryChildHandlingUnitDataCommonViewModel).ChildHandlingUnitList.ReplaceRange(VM.HandlingUnit.ChildHandlingUnitList);
                    }
                    if (VM.HandlingUnit.SiblingHandlingUnitList.Count > 0)
                    {
                        (SiblingHUACNode.BindingContext as AccordionNodeViewModel).expandedContentHeight = 250 + AppHelper.GetHandlingUnitsListViewHeight(VM.HandlingUnit.SiblingHandlingUnitList.Count);
                        (SiblingHUView.BindingContext as HUInquirySiblingHandlingUnitDataCommonViewModel).SiblingHandlingUnitList.ReplaceRange(VM.HandlingUnit.SiblingHandlingUnitList);
                    }
                });
            }
            else
            {
                // The toast is raised on the main thread because this handler may be called from
                // whichever thread finished the load.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await ToastHelper.Info("There was an issue loading the data. Please navigate back and try again.", 2);
                });
            }
        }

        /// <summary>
        /// The sections are built and added in the same order, so they appear from top to bottom as
        /// child, sibling, then paired activities.
        /// </summary>
        public void buildHUInquiryLayout()
        {
            buildChildHandlingUnit();
            buildSiblingHandlingUnit();
            buildPairedActivities();

            HUInquiryData.Children.Add(ChildHUACNode);
            HUInquiryData.Children.Add(SiblingHUACNode);
            HUInquiryData.Children.Add(PairedActivitiesACNode);
        }
        /// <summary>
        /// Creates a new view model, builds the view from it and wraps that view in a collapsed
        /// node. The handler later reaches this view model through
        /// PairedActivitiesView.BindingContext, not through the local variable.
        /// </summary>
        public void buildPairedActivities()
        {
            var huPairedActivitiesDataCommonViewModel = new HUInquiryPairedActivitiesDataCommonViewModel();

            this.PairedActivitiesView = HUInquiryPairedActivitiesDataCommon.Create(huPairedActivitiesDataCommonViewModel);

            this.PairedActivitiesACNode = AccordionFactory.CreateNewNode(new AcNodeConfiguration
            {
                HeaderText = AppHelper.getCurLngLbl("PairedActivities"),
                HeaderBackGroundColor = Color.FromHex("183c57"),
                HeaderTextColor = Color.White,
                FontSize = 13,
                HeaderFontAttributes = FontAttributes.Bold,
                ExpandInitially = false,
                ExpandedContentHeight = 250
            }, PairedActivitiesView);
        }

        /// <summary>
        /// Same pattern as the paired activities section, but for sibling handling units, whose
        /// height later comes from the handling units list helper.
        /// </summary>
        public void buildSiblingHandlingUnit()
        {
            var hUInquirySiblingHandlingUnitDataCommonViewModel = new HUInquirySiblingHandlingUnitDataCommonViewModel();

            this.SiblingHUView = HUInquirySiblingHandlingUnitDataCommon.Create(hUInquirySiblingHandlingUnitDataCommonViewModel);

            this.SiblingHUACNode = AccordionFactory.CreateNewNode(new AcNodeConfiguration
            {
                HeaderText = AppHelper.getCurLngLbl("SiblingHandlingUnits"),
                HeaderBackGroundColor = Color.FromHex("183c57"),
                HeaderTextColor = Color.White,
                FontSize = 13,
                HeaderFontAttributes = FontAttributes.Bold,
                ExpandInitially = false,
                ExpandedContentHeight = 250
            }, SiblingHUView);
        }
        /// <summary>
        /// Same pattern as the sibling section, but bound to the child handling unit list.
        /// </summary>
        public void buildChildHandlingUnit()
        {
            var hUInquiryChildHandlingUnitDataCommonViewModel = new HUInquiryChildHandlingUnitDataCommonViewModel();

            this.ChildHUView = HUInquiryChildHandlingUnitDataCommon.Create(hUInquiryChildHandlingUnitDataCommonViewModel);

            this.ChildHUACNode = AccordionFactory.CreateNewNode(new AcNodeConfiguration
            {
                HeaderText = AppHelper.getCurLngLbl("ChildHandlingUnits"),
                HeaderBackGroundColor = Color.FromHex("183c57"),
                HeaderTextColor = Color.White,
                FontSize = 13,
                HeaderFontAttributes = FontAttributes.Bold,
                ExpandInitially = false,
                ExpandedContentHeight = 250
            }, ChildHUView);
        }
    }
}
