/*
 * Builds one button per inspection type held by the shared view model, fetches that type's data
 * when a button is pressed, and then opens InspectionPage with the same view model or shows the
 * returned error as a toast. It also fills in defaults for the handling unit entry, which is
 * enabled only while no license plate is set, and fills the entry from a barcode scan.
 */
using System;
using CalroRa.Helpers;
using CalroRa.Models.DTOs;
using CalroRa.Models.Tables;
using CalroRa.ViewModels;
using Acr.UserDialogs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZXing.Net.Mobile.Forms;

namespace CalroRa.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InspectionTypePage : ContentPage
    {
        private InspectionViewModel VM { get; }

        public InspectionTypePage(InspectionViewModel inspectionViewModel)
        {
            InitializeComponent();

            BindingContext = VM = inspectionViewModel;

            foreach (SYTATIAInspectionType LIT in VM.InspectionTypeOptions)
            {
                Button btn = new Button
                {
                    Text = LIT.SYTATIAInspectionTypeId ?? "",
                    BackgroundColor = Color.LightGray,
                    FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Button)),
                    Margin = 5
                };
                btn.Clicked += async (s, e) =>
                {
                    Button clickedButton = s as Button;
                    UserDialogs.Instance.ShowLoading(AppHelper.getCurLngLbl("LoadingMsg"));
                    string dataRepsonse = await VM.gatherInspectionData(clickedButton.Text);
                    UserDialogs.Instance.HideLoading();
                    // An empty or null response means the data loaded; any other text is an error
                    // message.
                    if (string.IsNullOrEmpty(dataRepsonse))
                    {
                        await Navigation.PushAsync(new InspectionPage(VM));
                    }
                    else
                    {
                        await ToastHelper.Error(dataRepsonse, 2);
                    }
                };

                InspectionTypeOptions.Children.Add(btn);
            }
            initEntry();
        }

        private void initEntry()
        {
            // Defaults are created first so the binding path and the LicensePlateId check below
            // never hit a null HandlingUnit.
            if (VM.HandlingUnit == null) { VM.HandlingUnit = new HandlingUnitDTO(); }
            if (VM.Activity == null) { VM.Activity = new SYTATIAActivity(); }

            VM.HandlingUnitEntryEnabled = string.IsNullOrEmpty(VM.HandlingUnit.LicensePlateId);

            VM.TextColor = VM.HandlingUnitEntryEnabled ? Color.FromHex("#444444") : Color.Gray;
            VM.ButtonColor = VM.HandlingUnitEntryEnabled ? Color.FromHex("#183c57") : Color.LightGray;
            // Entry.Text binds two-way by default, so a scanned value written to the entry also
            // updates HandlingUnit.LicensePlateId.
            HandlingUnitEntry.SetBinding(Entry.TextProperty, "HandlingUnit.LicensePlateId");
        }

        private async void CancelBtn_Clicked(object sender, EventArgs e)
        {
            await Navigation.PopAsync();
        }

        private async void LicensePlateEntryTapped(object sender, EventArgs e)
        {
            var scanPage = new ZXingScannerPage();

            await Navigation.PushAsync(scanPage);

            scanPage.OnScanResult += (result) =>
            {
                // Stops the scanner before its page is popped.
                scanPage.IsScanning = false;

                // Queues the navigation and the entry update onto the main thread.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Navigation.PopAsync();
                    HandlingUnitEntry.Text = result.Text;
                });
            };
        }
    }
}
