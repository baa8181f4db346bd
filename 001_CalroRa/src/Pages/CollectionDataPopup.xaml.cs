/*
 * Builds a popup with up to two buttons that open the collection data page. One button covers the
 * whole activity and is added when its collection list is non-empty. The other covers the selected
 * stop and is added when that stop's first grouped entry has collection data. Each button opens
 * the page and then closes this popup, while cancel only closes it.
 */
using CalroRa.Helpers;
using CalroRa.Models.DTOs;
using CalroRa.Models.Tables;
using CalroRa.ViewModels;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Linq;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalroRa.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class CollectionDataPopup : Rg.Plugins.Popup.Pages.PopupPage
	{
        CollectionDataPopupViewModel VM { get; }
        public IList<string> Sources { get; private set; }
        public CollectionDataPopup(SYTATIAActivity activity, List<SYTATIAActivityCollectionDTO> collectionList, SYTATIAActivityLineLogisticsLine selectedLine)
        {
			InitializeComponent();
            // collectionList must be non-null because its Count is read directly.
            if (collectionList.Count > 0)
            {
                var btnActivity = new Button
                {
                    Text = AppHelper.getCurLngLbl("Activity") + " " + activity.ActivityID,
                    BackgroundColor = Color.Transparent,
                    FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Button)),
                    Margin = 5
                };
                btnActivity.Clicked += async (s, e) =>
                {
                    await Navigation.PushAsync(new ActivityCollectionDataPage(activity, collectionList));
                    // The new page is pushed before this popup is removed.
                    await Navigation.RemovePopupPageAsync(this);
                };
                CollectionOptions.Children.Add(btnActivity);
            }
            // Only the first grouped entry's data decides whether the stop button appears, yet the
            // page receives the whole grouped list.
            if (selectedLine != null && selectedLine.SYTATIAActivityLineLogisticsLineGrouped[0].CollectionDataList.Count > 0)
            {
                var btnStop = new Button
                {
                    Text = AppHelper.getCurLngLbl("Stop") + " " + selectedLine.Sequence + " - " + selectedLine.LocationName,
                    BackgroundColor = Color.Transparent,
                    FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Button)),
                    Margin = 5
                };
                btnStop.Clicked += async (s, e) =>
                {
                    // Passes null as the second argument, unlike the activity button, which passes
                    // the collection list.
                    await Navigation.PushAsync(new ActivityCollectionDataPage(selectedLine.SYTATIAActivityLineLogisticsLineGrouped.ToList(), null));
                    await Navigation.RemovePopupPageAsync(this);
                };
                CollectionOptions.Children.Add(btnStop);
            }
            // The view model is set only after the buttons are built, and they do not use it.
            BindingContext = VM = new CollectionDataPopupViewModel();
        }
        async void CancelBtn_Clicked(object sender, EventArgs e)
        {
            await Navigation.RemovePopupPageAsync(this);
        }
}
}
