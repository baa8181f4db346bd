using System.Threading;
using CalroRa.Helpers;
using MvvmHelpers;

namespace CalroRa.ViewModels
{
    /// <summary>
    /// Progress of a full cache sync shown in a popup. The popup starts the sync as soon as it is
    /// built, so the cancellation source exists from the start.
    /// </summary>
    public class ProgressBarPopupViewModel : BaseViewModel
    {
        public delegate void SyncFinishedCallBackMethod(int numberProcessed, int maxToProcess, bool cancelled);

        /// <summary>
        /// Called once when the sync ends, cancelled or not.
        /// </summary>
        public SyncFinishedCallBackMethod OnSyncFinished { get; set; }
        /// <summary>
        /// The popup disposes it and sets it to null when the sync ends.
        /// </summary>
        public CancellationTokenSource TokenSource { get; set; }
        public int MaxToProcess { get; set; }
        public int NumberProcessed { get; set; }

        string progressText;
        /// <summary>
        /// Updated from the sync's progress callback, which runs off the UI thread.
        /// </summary>
        public string ProgressText { get { return progressText; } set { SetProperty(ref progressText, value, "ProgressText"); } }

        string processingLbl;
        public string ProcessingLbl { get { return processingLbl; } set { SetProperty(ref processingLbl, value, "ProcessingLbl"); } }
        string cancelLbl;
        public string CancelLbl { get { return cancelLbl; } set { SetProperty(ref cancelLbl, value, "CancelLbl"); } }

        public ProgressBarPopupViewModel()
        {
            TokenSource = new CancellationTokenSource();
            setLabels();
        }

        public void setLabels()
        {
            this.ProcessingLbl = AppHelper.getCurLngLbl("Processing");
            this.CancelLbl = AppHelper.getCurLngLbl("Cancel");
        }
    }
}
