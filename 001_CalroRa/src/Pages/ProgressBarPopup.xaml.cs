/*
 * Runs a full cache sync in the background while this popup shows its progress and offers
 * cancellation through the view model's token source. The constructor routes the service's
 * progress callback to OnUpdateProgress, then starts StartSync on a thread-pool task. StartSync's
 * finally block disposes the token source, clears the callback, reports the final counts and
 * cancel flag, and closes the popup.
 */
using System;
using System.Threading.Tasks;
using System.Timers;
using CalroRa.Interfaces;
using CalroRa.ViewModels;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalroRa.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ProgressBarPopup
	{
		private ProgressBarPopupViewModel VM { get; }
        
		public ProgressBarPopup(ProgressBarPopupViewModel progressBarPopupVM = null)
		{
			InitializeComponent();

			if (progressBarPopupVM != null)
			{
				VM = progressBarPopupVM;
			}
			else
			{
				VM = new ProgressBarPopupViewModel();
			}
			
			BindingContext = VM;

			App.AXLEService.SyncProgressUpdate = OnUpdateProgress;
			
			Task.Run(async () =>
			{
				await StartSync();
			});
		}

		public async Task StartSync()
		{
			bool cancelled = false;
			try
			{
				await App.AXLEService.SyncCache(Enums.Enum.DBType.All, 0, true, VM.TokenSource.Token);
			}
			catch (OperationCanceledException e)
			{
				cancelled = true;
			}
			catch (Exception e)
			{
				Helpers.LogHelper.Exception(e);
			}
			finally
			{
				VM.TokenSource.Dispose();
				VM.TokenSource = null;
				App.AXLEService.SyncProgressUpdate = null;
				// cancelled is set only by OperationCanceledException, so other errors are logged
				// and reported as not cancelled.
				VM.OnSyncFinished?.Invoke(VM.NumberProcessed, VM.MaxToProcess, cancelled);
				await Navigation.RemovePopupPageAsync(this);
			}
		}
		
		public void CancelSync(object sender, EventArgs e)
		{
			// A sync that has just finished may dispose the source between the read and the
			// cancel; there is nothing left to cancel then.
			try
			{
				VM.TokenSource?.Cancel();
			}
			catch (ObjectDisposedException)
			{
			}
		}
		
		public async void OnUpdateProgress(int numberProcessing)
		{
			VM.NumberProcessed = numberProcessing;

			VM.ProgressText = $"{numberProcessing} / {VM.MaxToProcess}";
			

			// Casting both sides avoids integer division: 25 of 100 gives 0.25 rather than 0.
			var progress = (double)numberProcessing / (double)VM.MaxToProcess;
			await styledProgressBar.ProgressTo(progress, 200, Easing.Linear);
		}
	}
}
