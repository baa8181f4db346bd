using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CalroRa.Controls;
using CalroRa.Models.DTOs;
using CalroRa.Models.Tables;
using Xamarin.Forms;

namespace CalroRa.Helpers
{
    /// <summary>
    /// Screen pieces shared by several pages.
    /// </summary>
    public static class UIHelper
    {
        /// <summary>
        /// Tells the user what became of one queued record after a sync: sent (successMessage),
        /// refused by the server (its error), or still waiting in the queue. The sync deletes a
        /// record once the server has taken it, and returns the records it read with their errors.
        /// </summary>
        public static async Task HandleGenericObjectResponse(GenericObjectCacheDB saved, List<GenericObjectCacheDB> syncResult, string successMessage)
        {
            var synced = syncResult?.Find(x => x.Id == saved.Id);
            if (!string.IsNullOrWhiteSpace(synced?.ErrorMsg) && synced.ErrorMsg != "Not Connected.")
            {
                await ToastHelper.Error(synced.ErrorMsg, 2);
            }
            else if (GenericObjectCacheDB.GetGenericObjectDBs(saved.DBType).Any(x => x.Id == saved.Id))
            {
                await ToastHelper.Info(AppHelper.getCurLngLbl("ActionQueuedMsg"), 2);
            }
            else
            {
                await ToastHelper.Success(successMessage, 2);
            }
        }

        /// <summary>
        /// One expanded section per logistics order of the stop, headed by the order id, with the
        /// order's addresses and the handling units the activity carries for it. The units come
        /// from the cache the activity load fills, so this also works offline.
        /// </summary>
        public static async Task<List<StackLayout>> GenerateLogisticOrderNodes(SYTATIAActivityLineLogisticsLine line)
        {
            var nodes = new List<StackLayout>();
            var activityHandlingUnits = App.Database.GetData<SYTATIAActivityHandlingUnit>();

            foreach (var logisticsOrderId in line.SYTATIAActivityLineLogisticsLineGrouped.Select(x => x.LogisticsOrderID).Distinct())
            {
                var logisticsTable = await App.AXLEService.GetSYTATIALogisticsTable(logisticsOrderId) ?? new SYTATIALogisticsTable { LogisticsOrderID = logisticsOrderId };
                var orderHandlingUnits = activityHandlingUnits.Where(x => x.LogisticsOrderId == logisticsOrderId).ToList();
                var handlingUnits = orderHandlingUnits.Select(x => new HandlingUnitDTO
                {
                    Name = x.HandlingUnitName,
                    ItemId = x.ItemId,
                    Qty = x.Qty,
                    Weight = x.Weight,
                    LicensePlateId = x.LicensePlateId
                }).ToList();
                var customer = string.IsNullOrWhiteSpace(logisticsTable.CustName) ? orderHandlingUnits.FirstOrDefault()?.CustName : logisticsTable.CustName;

                nodes.Add(AccordionFactory.CreateNewNode(new AcNodeConfiguration
                {
                    HeaderText = logisticsOrderId,
                    HeaderBackGroundColor = Color.FromHex("183c57"),
                    HeaderTextColor = Color.White,
                    FontSize = 13,
                    HeaderFontAttributes = FontAttributes.Bold,
                    ExpandInitially = true,
                    ExpandedContentHeight = -1
                }, LogisticsLineDataCommon.Create(customer, logisticsTable, handlingUnits)));
            }

            return nodes;
        }
    }
}
