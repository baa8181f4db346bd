/*
 * Builds a stack layout showing one logistics line's customer, origin and destination addresses,
 * reference IDs and handling-unit list. Callers use the static Create factory, which constructs
 * the control and fills it through LoadData, where the XAML is loaded before any named element is
 * set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalroRa.Models.DTOs;
using CalroRa.Models.Tables;
using CalroRa.Helpers;
using Xamarin.Forms;
using CalroRa.ViewModels;

namespace CalroRa.Controls
{
    public partial class LogisticsLineDataCommon : StackLayout
	{
        public static LogisticsLineDataCommon Create(string customer, SYTATIALogisticsTable sytatiaLogisticsTable, List<HandlingUnitDTO> handlingUnits)
        {
            var logisticsLineDataCommon = new LogisticsLineDataCommon();

            logisticsLineDataCommon.LoadData(customer, sytatiaLogisticsTable, handlingUnits);

            return logisticsLineDataCommon;
        }

        LogisticsLineDataCommonViewModel VM { get; set; }

        private void LoadData(string customer, SYTATIALogisticsTable sytatiaLogisticsTable, List<HandlingUnitDTO> handlingUnits)
        {
            // Must run first, because the named elements used below are only created when the XAML
            // loads.
            InitializeComponent();

            // A blank customer leaves the Customer label as the XAML defines it.
            if (!string.IsNullOrWhiteSpace(customer))
            {
                Customer.Text = customer;
            }

            OriginAddress.Text = sytatiaLogisticsTable.StartLogisticsAddress;
            DestinationAddress.Text = sytatiaLogisticsTable.EndLogisticsAddress;

            // An empty list hides the list view, though its ItemsSource is still assigned.
            HandlingUnitsList.IsVisible = handlingUnits.Count > 0;
            HandlingUnitsList.ItemsSource = handlingUnits;

            // The reference block is hidden only when both IDs are blank; if just one is set, both
            // labels are filled and one shows blank text.
            if (string.IsNullOrWhiteSpace(sytatiaLogisticsTable.ReferenceID1) && string.IsNullOrWhiteSpace(sytatiaLogisticsTable.ReferenceID2))
            {
                ReferenceNumberWrap.IsVisible = false;
            }
            else
            {
                ReferenceID1.Text = sytatiaLogisticsTable.ReferenceID1;
                ReferenceID2.Text = sytatiaLogisticsTable.ReferenceID2;
            }

            // AppHelper computes the list height from the unit count.
            HandlingUnitsList.HeightRequest = AppHelper.GetHandlingUnitsListViewHeight(handlingUnits.Count);

            BindingContext = VM = new LogisticsLineDataCommonViewModel();
        }
    }
}
