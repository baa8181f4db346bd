/*
 * Page for entering collection values for an activity, bound to an ActivityCollectionViewModel
 * built from either an activity with its collection list or a list of logistics lines. When a
 * row's binding context changes, that row's StackLayout gets an input control chosen by the row's
 * data type. When the page is popped, the view model's list data is reset unless OK has already
 * published it, and an optional execution view model is told to reload. OK validates before
 * publishing and popping; Cancel pops without publishing, so the reset runs.
 */
using System;
using System.Threading.Tasks;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using CalroRa.Models.Tables;
using CalroRa.ViewModels;
using System.Collections.Generic;
using CalroRa.Controls;
using CalroRa.Models.DTOs;

namespace CalroRa.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ActivityCollectionDataPage : Extended.ExtendedContentPage
    {
        /// <summary>
        /// Starts true so that leaving the page by any route resets the list data; only a
        /// successful OK clears it before the pop.
        /// </summary>
        private bool resetData;
        private ActivityCollectionViewModel VM { get; }
        private ActivityExecutionViewModel ExecutionVM { get; }

        public ActivityCollectionDataPage(SYTATIAActivity activity, List<SYTATIAActivityCollectionDTO> collectionList)
        {
            resetData = true;
            InitializeComponent();

            BindingContext = VM = new ActivityCollectionViewModel(activity, collectionList);

            // Popping the page runs Popped, which does the reset and the reload.
            this.CustomPoppedAction = async () =>
            {
                await this.Popped();
            };
        }

        /// <summary>
        /// Only this constructor sets ExecutionVM; with the other constructor it stays null and
        /// Popped skips the reload.
        /// </summary>
        public ActivityCollectionDataPage(List<SYTATIAActivityLineLogisticsLine> list, ActivityExecutionViewModel executionVM = null)
        {
            resetData = true;
            InitializeComponent();
            ExecutionVM = executionVM;

            BindingContext = VM = new ActivityCollectionViewModel(list);

            this.CustomPoppedAction = async () =>
            {
                await this.Popped();
            };
        }

        /// <summary>
        /// Handler for a row StackLayout, so sender must be a StackLayout or the cast throws. Rows
        /// whose context is not a collection DTO, or whose type matches none of the four strings,
        /// get no control.
        /// </summary>
        private void OnBindingContextChanged(object sender, EventArgs e)
        {
            base.OnBindingContextChanged();
            if (BindingContext == null)
            {
                return;
            }
            var stackLayout = (StackLayout)sender;
            var collection = stackLayout.BindingContext as SYTATIAActivityCollectionDTO;

            if (collection == null)
            {
                return;
            }
            if (collection.SYTATIACollectionDataType == "String")
            {
                var valueEntry = new Entry() { MaxLength = 20 };
                valueEntry.SetBinding(Entry.TextProperty, "SYTATIAActivityCollectionDataValueString");
                stackLayout.Children.Add(valueEntry);
            }
            else if (collection.SYTATIACollectionDataType == "Boolean")
            {
                var valueSwitch = new Switch
                {
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    Scale = 1.5
                };
                valueSwitch.SetBinding(Switch.IsToggledProperty, "DataValueBoolean");

                stackLayout.Children.Add(valueSwitch);

            }
            else if (collection.SYTATIACollectionDataType == "Real")
            {
                // The format shows up to six decimal places and drops trailing zeros, so 2.50
                // displays as "2.5".
                var valueEntry = new NumericEntry { NumericValueFormat = "0.######" };
                valueEntry.SetBinding(NumericEntry.NumericValueProperty, "SYTATIAActivityCollectionDataValueReal");
                stackLayout.Children.Add(valueEntry);
            }
            else if (collection.SYTATIACollectionDataType == "Integer")
            {
                var valueEntry = new NumericEntry();
                valueEntry.SetBinding(NumericEntry.NumericValueProperty, "SYTATIAActivityCollectionDataValueInt");
                stackLayout.Children.Add(valueEntry);
            }
        }


        async Task Popped()
        {
            if (resetData)
            {
                await VM.ResetListData();
            }

            if (this.ExecutionVM != null)
            {
                await this.ExecutionVM.reloadActivityDataAfterAction();
            }
        }

        async void OkClicked(object sender, EventArgs e)
        {
            if (VM.ValidateData())
            {
                // Must be cleared before PopAsync, because popping runs Popped, which would
                // otherwise reset the data just published.
                resetData = false;
                await VM.PublishCollectionData();
                await Navigation.PopAsync();
            }
            else
            {
                // When validation fails the page stays open and the errors are shown on it.
                await VM.DisplayErrors(this);
                return;
            }
        }

        

        async void CancelClicked(object sender, EventArgs e)
        {
            await Navigation.PopAsync();
        }
    }
}
