using System;
using CalroRa.Helpers;
using CalroRa.Models.Tables;
using MvvmHelpers;
using Xamarin.Forms;

namespace CalroRa.ViewModels
{
    /// <summary>
    /// Lists the records of the offline queue of the active connection.
    /// </summary>
    public class CacheViewModel : BaseViewModel
    {
        public ObservableRangeCollection<GenericObjectCacheDB> GenericObjectCacheDBList { get; }

        public CacheViewModel()
        {
            GenericObjectCacheDBList = new ObservableRangeCollection<GenericObjectCacheDB>();
            setLabels();
        }

        Command loadGenericObjectCacheCommand;
        /// <summary>
        /// Also run when a sync finishes, which may be off the UI thread, so the load is always
        /// done on the main thread.
        /// </summary>
        public Command LoadGenericObjectCacheCommand => loadGenericObjectCacheCommand ?? (loadGenericObjectCacheCommand = new Command(() => Device.BeginInvokeOnMainThread(ExecuteLoadGenericObjectCacheCommand)));

        void ExecuteLoadGenericObjectCacheCommand()
        {
            if (IsBusy)
                return;
            try
            {
                IsBusy = true;
                GenericObjectCacheDBList.ReplaceRange(GenericObjectCacheDB.GetGenericObjectDBs(Enums.Enum.DBType.All));
            }
            catch (Exception ex)
            {
                LogHelper.Exception(ex);
            }
            finally
            {
                IsBusy = false;
            }
        }

        public void setLabels()
        {
            this.Title = AppHelper.getCurLngLbl("Cache");
        }
    }
}
