/*
 * Loads logistics order object types from App.AXLEService into ObjectTypeList for selection and
 * sets the localized labels for that screen. LoadObjectsCommand runs pullLogisticsOrderTypes,
 * which shows a loading dialog and hides it again in finally. A failed fetch shows an error toast,
 * and any exception is logged.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Acr.UserDialogs;
using CalroRa.Helpers;
using CalroRa.Models.DTOs;
using CalroRa.Models.Tables;
using MvvmHelpers;
using Xamarin.Forms;



namespace CalroRa.ViewModels
{
    public class BlindUnloadLOTypeViewModel : BaseViewModel
    {
        string loTypeSelLbl;
        public string LOTypeSelLbl { get { return loTypeSelLbl; } set { SetProperty(ref loTypeSelLbl, value, "LOTypeSelLbl"); } }
        string loTypeLbl;
        public string LOTypeLbl { get { return loTypeLbl; } set { SetProperty(ref loTypeLbl, value, "LOTypeLbl"); } }
        string descLbl;
        public string DescLbl { get { return descLbl; } set { SetProperty(ref descLbl, value, "DescLbl"); } }

        public ObservableRangeCollection<SYTATIAObjectTypeDTO> ObjectTypeList { get; }
        public SYTATIAActivity Activity { get; set; }

        public BlindUnloadLOTypeViewModel()
        {
            ObjectTypeList = new ObservableRangeCollection<SYTATIAObjectTypeDTO>();
            setLabels();
        }
        Command loadObjectsCommand;
        public Command LoadObjectsCommand => loadObjectsCommand ?? (loadObjectsCommand = new Command(async () => await pullLogisticsOrderTypes()));

        public async Task pullLogisticsOrderTypes()
        {
            try
            {
                UserDialogs.Instance.ShowLoading(AppHelper.getCurLngLbl("LoadingMsg"));
                List<SYTATIAObjectTypeDTO> objectTypes = await App.AXLEService.GetObjectTypeData();
                // A null result means the fetch failed: a toast is shown and ObjectTypeList keeps
                // whatever it held before.
                if (objectTypes == null)
                {
                    UserDialogs.Instance.HideLoading();
                    await ToastHelper.Error(AppHelper.getCurLngLbl("LoadingLOTypesErrorMsg"));
                    return;
                }
                // An empty result leaves the existing items in place rather than clearing them.
                if (objectTypes.Count > 0)
                {
                    ObjectTypeList.ReplaceRange(objectTypes);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Exception(ex);
            }
            finally
            {
                // This also runs after the null path's early return, so HideLoading is called
                // twice there.
                UserDialogs.Instance.HideLoading();
            }
        }

        public void setLabels()
        {
            this.LOTypeSelLbl = AppHelper.getCurLngLbl("LOTypeSel");
            this.LOTypeLbl = AppHelper.getCurLngLbl("LOType");
            this.DescLbl = AppHelper.getCurLngLbl("Desc");
        }
    }
}
