/*
 * Shows the logistics orders of one activity line: the constructor keeps the line and titles the
 * page with the activity's ID, and each appearance builds order nodes from that line and puts them
 * in the logisticsOrders layout behind a loading dialog.
 */
using CalroRa.Helpers;
using CalroRa.Interfaces;
using CalroRa.Models.Tables;
using CalroRa.Services;
using CalroRa.ViewModels;
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Task = System.Threading.Tasks.Task;

namespace CalroRa.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class LogisticsLineDataPage : ContentPage
	{
        /// <summary>
        /// OnAppearing reads this each time, so a line assigned later is shown when the page next
        /// appears.
        /// </summary>
        public SYTATIAActivityLineLogisticsLine SYTATIAActivityLineLogisticsLine { get; set; }

        public LogisticsLineDataPage(SYTATIAActivity activity, SYTATIAActivityLineLogisticsLine line)
		{
			this.InitializeComponent ();
            ToolBarHelper.AddCancelButton(this);
            this.Title = activity.ActivityID;
            SYTATIAActivityLineLogisticsLine = line;
        }

        /// <summary>
        /// OnAppearing runs again each time the page returns to view, so logisticsOrders is
        /// cleared before each full set of order nodes is added.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            UserDialogs.Instance.ShowLoading(AppHelper.getCurLngLbl("LoadingMsg"));

            var nodes = await UIHelper.GenerateLogisticOrderNodes(SYTATIAActivityLineLogisticsLine);
            logisticsOrders.Children.Clear();
            // The foreach casts each node to StackLayout, so every generated node must be one.
            foreach (StackLayout n in nodes)
                logisticsOrders.Children.Add(n);

            UserDialogs.Instance.HideLoading();
        }
    }
}
