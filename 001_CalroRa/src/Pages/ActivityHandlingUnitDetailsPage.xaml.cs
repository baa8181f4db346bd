/*
 * Drives a screen that lists one activity's handling units and moves them to positions. A license
 * plate typed or scanned into the search box is checked against the full unit list. When
 * HandlingUnitList then holds exactly one unit, that unit is either transferred straight to the
 * worker's active asset (Load) or sent to position selection (Unload). Next does the same for
 * every ticked unit, and the action button runs the activity's first listed action.
 * App.TransferOperation picks the Load or Unload path throughout, and the view model is the state
 * all handlers share.
 */
#pragma warning disable
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using CalroRa.Models.DTOs;
using Flex.Controls;
using Xamarin.Forms;

namespace CalroRa.Pages
{
	public partial class ActivityHandlingUnitDetailsPage : global::Xamarin.Forms.ContentPage
	{
		
		/// <summary>
		/// Guards actionProcessing so that a tap arriving while ActionClicked is still awaiting
		/// sees the flag and is dropped.
		/// </summary>
		private object actionLock;
		private bool actionProcessing;
		
		private global::CalroRa.ViewModels.ActivityHandlingUnitDetailsViewModel VM { get; }
		
		public ActivityHandlingUnitDetailsPage(global::CalroRa.Models.Tables.SYTATIAActivity activity, int activitySequence)
		{
			this.actionLock = new object();
			this.InitializeComponent();
			//Add MenuItem toolbar buttons
			if (Xamarin.Forms.Device.RuntimePlatform == Xamarin.Forms.Device.UWP)
			{
				// Refresh is only added on UWP. It passes true to the load command when the list
				// is currently empty and false otherwise.
				var refreshBtn = global::CalroRa.Helpers.ToolBarHelper.GenerateToolbarButton(global::CalroRa.Helpers.AppHelper.getCurLngLbl("Refresh"), new Xamarin.Forms.Command(() =>
				{
					bool loadData = (!this.VM.HandlingUnitList.Any());
					this.VM.LoadHandlingUnitsCommand.Execute(loadData);
				}), CalroRa.Helpers.ToolBarHelper.ToolbarSide.right);
				this.ToolbarItems.Add(refreshBtn);
			}
			
			var optionBtn = global::CalroRa.Helpers.ToolBarHelper.GenerateToolbarButton(global::CalroRa.Helpers.AppHelper.getCurLngLbl("Options"), new Xamarin.Forms.Command(async () =>
			{
				// The quick-navigation options are rebuilt on each tap, so permission changes show
				// up without recreating the page.
				await Rg.Plugins.Popup.Extensions.NavigationExtension.PushPopupAsync(this.Navigation, new global::CalroRa.Pages.QuickNavigationPopup(buildQuickNavOptions(), false));
			}), CalroRa.Helpers.ToolBarHelper.ToolbarSide.right);
			this.ToolbarItems.Add(optionBtn);
			
			// BindingContext and VM are set to the same instance, so XAML bindings and code-behind
			// share one state.
			this.BindingContext = VM = new CalroRa.ViewModels.ActivityHandlingUnitDetailsViewModel();
			this.VM.TransferOperation = global::CalroRa.App.TransferOperation;
			this.VM.HandlingUnitActivity = activity;
			this.VM.HandlingUnitActivitySequence = activitySequence;
			this.VM.ActivityStatusId = this.VM.HandlingUnitActivity.StatusId;
			this.VM.ActivityStatusColor = this.VM.HandlingUnitActivity.HexColorReadable;
			
			// Subscribing before any actions load lets the handler fill the action button once the
			// first action is added.
			this.VM.ActivityActions.CollectionChanged += ActivityMasterActions_CollectionChanged;
			
			// The height is computed once, from the unit count at construction time.
			this.HandlingUnitList.HeightRequest = global::CalroRa.Helpers.AppHelper.GetHandlingUnitsListViewHeight(this.VM.HandlingUnitList.Count());
			this.VM.SearchBox = Search;
		}
		
		/// <summary>
		/// The steps run in sequence: the activity is reloaded first, then its units and next
		/// actions. The search box is cleared and focused last, ready for the next scan.
		/// </summary>
		protected async override void OnAppearing()
		{
			base.OnAppearing();
			await this.VM.reloadActivity();
			await this.VM.ExecuteLoadHandlingUnitsCommand();
			await this.VM.ExecuteLoadNextActionsForActivityCommand();
			this.Search.Text = "";
			this.Search.Focus();
		}
		
		
		/// <summary>
		/// Clearing SelectedItem keeps rows from staying highlighted and lets the same row be
		/// tapped again. The null check stops the handler from acting on the second event that this
		/// reset raises.
		/// </summary>
		private void ItemSelected(object sender, Xamarin.Forms.SelectedItemChangedEventArgs e)
		{
			this.Search.Unfocus();
			if (e.SelectedItem == null)
				return;
			((ListView)sender).SelectedItem = null;
		}
		
		/// <summary>
		/// With no HU permissions configured, the inquiry button is offered by default. Otherwise
		/// one inquiry button is added for each permission entry whose option is
		/// "HandlingUnitInquiry".
		/// </summary>
		protected Dictionary<Button, Action> buildQuickNavOptions()
		{
			var quickNavDict = new Dictionary<Button, Action>();
			if (global::CalroRa.Models.Settings.Permissions.ActivityHUPermissions.Count == 0)
			{
				//Defaults to true when no permissions are set
				quickNavDict = buildHandlingUnitInquiryBtn(quickNavDict);
			}
			else
			{
				foreach(var permission in global::CalroRa.Models.Settings.Permissions.ActivityHUPermissions)
				{
					switch (permission.MobilePermissionsOptions)
					{
						case "HandlingUnitInquiry":
							quickNavDict = buildHandlingUnitInquiryBtn(quickNavDict);
							break;
					}
				}
			}
			return quickNavDict;
		}
		
		/// <summary>
		/// Each call adds a new Button as the dictionary key, so repeated permission entries give
		/// distinct keys instead of a duplicate-key failure.
		/// </summary>
		private Dictionary<Button, Action> buildHandlingUnitInquiryBtn(Dictionary<Button, Action> quickNavDict)
		{
			var handlingUnitInquiryBtn = new Button();
			handlingUnitInquiryBtn.Text = global::CalroRa.Helpers.AppHelper.getCurLngLbl("HandlingUnitInquiry");
			handlingUnitInquiryBtn.BackgroundColor = Color.Transparent;
			Action handlingUnitInquiryClicked = async () =>
			{
				if (this.VM.HandlingUnitList != null)
				{
					var vm = new CalroRa.ViewModels.HandlingUnitInquiryViewModel();
					// Only the first ticked unit is inspected, even when several are selected.
					var handlingUnitDTO = this.VM.HandlingUnitList.FirstOrDefault(x => x.Selected);
					    if (handlingUnitDTO != null)
					{
						vm.HandlingUnitRecId = handlingUnitDTO.HandlingUnitRecId;
						await this.Navigation.PushAsync(new CalroRa.Pages.HandlingUnitInquiry(vm));
					}
					else
					{
						await global::CalroRa.Helpers.ToastHelper.Info(global::CalroRa.Helpers.AppHelper.getCurLngLbl("HUNotSelectedErrorMsg"), 2);
					}
				}
				else
				{
					await global::CalroRa.Helpers.ToastHelper.Info(global::CalroRa.Helpers.AppHelper.getCurLngLbl("HUSaveNeededErrorMsg"), 2);
				}
			};
			quickNavDict.Add(handlingUnitInquiryBtn, handlingUnitInquiryClicked);
			return quickNavDict;
		}
		
		private async void OnSearchScanButtonClicked(object sender, EventArgs e)
		{
			// The result handler is attached after the scanner page is pushed. When a code is
			// read, scanning stops and the page is popped on the main thread. The scan then
			// follows the same path as a typed search.
			var scanPage = new ZXing.Net.Mobile.Forms.ZXingScannerPage();
			await Navigation.PushAsync(scanPage);
			scanPage.OnScanResult += (result) =>
			{
				// Stop scanning
				scanPage.IsScanning = false;
				
				//Dismiss scanning page
				Device.BeginInvokeOnMainThread(async () =>
				{
					await Navigation.PopAsync();
					this.Search.Text = result.Text;
					this.VM.SearchCommand.Execute(null);
					
					if (await validateHandlingUnitScan(this.Search.Text))
					{
						await processHandlingUnit();
					}
				});
			};
		}
		
		private async void OnSearchPressed(object sender, EventArgs e)
		{
			this.VM.SearchCommand.Execute(null);
			if (await validateHandlingUnitScan(this.Search.Text))
			{
				await processHandlingUnit();
			}
		}
		
		/// <summary>
		/// The lookup is an exact match on LicensePlateId in HandlingUnitListOriginal, not in the
		/// displayed list. A start time still equal to Constants.MinDate rejects the scan before
		/// the lookup result is used, with its own error toast.
		/// </summary>
		public async Task<bool> validateHandlingUnitScan(string handlingUnitLP)
		{
			var hu = VM.HandlingUnitListOriginal.Find(x => x.LicensePlateId == handlingUnitLP);
			var validHU = false;
			
			if (VM.HandlingUnitActivity.StartDateTime == global::CalroRa.Utils.Constants.MinDate)
			{
				await global::CalroRa.Helpers.ToastHelper.Error(global::CalroRa.Helpers.AppHelper.getCurLngLbl("ActivityStartedMsg"), 2);
				return validHU;
			}
			
			if (hu != null)
			{
				validHU = true;
			}
			else
			{
				await global::CalroRa.Helpers.ToastHelper.Error(global::CalroRa.Helpers.AppHelper.getCurLngLbl("HULPNotFoundErrorMsg"), 2);
			}
			return validHU;
		}
		
		public async Task processHandlingUnit()
		{
			// Nothing is transferred unless exactly one unit is in HandlingUnitList. With zero or
			// several units, the method only refocuses the search box.
			if (this.VM.HandlingUnitList.Count() == 1)
			{
				var handlingUnitDTO = this.VM.HandlingUnitList.First();
				if (global::CalroRa.App.TransferOperation == "Load")
				{
					try
					{
						var workerAsset = await global::CalroRa.App.AXLEService.retrieveActiveAsset(handlingUnitDTO.ActivityId);
					
						// The loading dialog is hidden on the success path, and by the catch when
						// anything here throws.
						UserDialogs.Instance.ShowLoading(global::CalroRa.Helpers.AppHelper.getCurLngLbl("PutToPosMsg"));
						var transferDTO = new global::CalroRa.Models.DTOs.TransferHandlingUnitToPositionDTO();
						var version = Xamarin.Essentials.AppInfo.VersionString;
					
						// For a version string "1.2.3", major, minor and build become 1, 2 and 3,
						// and SYTATIAVersion becomes 123 after the dots are removed.
						var versions = version.Split('.');
						transferDTO.SYTATIAMajorVersion = Convert.ToInt32(versions[0]);
						transferDTO.SYTATIAMinorVersion = Convert.ToInt32(versions[1]);
						transferDTO.SYTATIABuildVersion = Convert.ToInt32(versions[2]);
						transferDTO.SYTATIAVersion = Convert.ToInt32(version.Replace(".", ""));
					
						transferDTO.WHSLicensePlateId = handlingUnitDTO.LicensePlateId;
						transferDTO.SYTATIALogisticsTableRefRecId = handlingUnitDTO.LogisticsTableRecId;
						// On the Load path the unit is moved onto the worker's active asset, so
						// the asset id is the target.
						transferDTO.SYTATIAAssetId = workerAsset.SYTATIAAssetId;
						transferDTO.TransferOperation = global::CalroRa.App.TransferOperation;
						transferDTO.SYTATIAFacilityRefRecId = global::CalroRa.Models.Settings.ActiveWorkerFacility;
						transferDTO.HcmWorkerRecId = global::CalroRa.Models.Settings.ActiveWorkerId;
						// The DTO is sent as a JSON string. The unit list is reloaded afterwards
						// so the moved unit's new state is shown.
						await global::CalroRa.App.AXLEService.transferHandlingUnitToPositionAsyncThread(Newtonsoft.Json.JsonConvert.SerializeObject(transferDTO), true);
					
						UserDialogs.Instance.HideLoading();
						await VM.ExecuteLoadHandlingUnitsCommand();
						this.Search.Text = "";
					}
					catch (Exception ex)
					{
						global::CalroRa.Helpers.LogHelper.Exception(ex);
						UserDialogs.Instance.HideLoading();
					}
				}
				else if (global::CalroRa.App.TransferOperation == "Unload")
				{
					// On the Unload path no transfer happens here. The unit and the server's
					// suggested position are passed to PositionSelectionPage, which also gets this
					// page's view model.
					var externalDeviceDTO = await global::CalroRa.App.AXLEService.requestSuggestedPosition(handlingUnitDTO.LicensePlateId);
					var suggestedPosition = externalDeviceDTO.SuggestedPosition;

					var handlingUnits = new List<HandlingUnitDTO>();
					handlingUnits.Add(handlingUnitDTO);

					//Load position select view
					var viewModel = new CalroRa.ViewModels.PositionSelectionViewModel()
					{
						ExternalDeviceDTO = externalDeviceDTO,
						EnteredDemand = handlingUnitDTO,
						SelectedHandlingUnits = handlingUnits,
						SuggestedPosition = suggestedPosition
					};
					await this.Navigation.PushAsync(new CalroRa.Pages.PositionSelectionPage(viewModel, this.VM));
				}
			}
			this.Search.Focus();
		}
		
		private async void NextClicked(object sender, EventArgs e)
		{
			// Same MinDate check as validateHandlingUnitScan, so Next is blocked under the same
			// condition.
			if (this.VM.HandlingUnitActivity.StartDateTime == global::CalroRa.Utils.Constants.MinDate)
			{
				await global::CalroRa.Helpers.ToastHelper.Error(global::CalroRa.Helpers.AppHelper.getCurLngLbl("ActivityStartedMsg"), 2);
				return;
			}
			
			if (this.VM.HandlingUnitList.Count > 0)
			{
				UserDialogs.Instance.ShowLoading(global::CalroRa.Helpers.AppHelper.getCurLngLbl("ReqPosMsg"));
				try
				{
					List<HandlingUnitDTO> selectedHandlingUnits = new List<HandlingUnitDTO>();
					HandlingUnitDTO firstHandlingUnit = null;
					// Selected units are collected in list order. The first one is used for the
					// position request and as EnteredDemand.
					foreach (var handlingUnit in this.VM.HandlingUnitList)
					{
						if (handlingUnit.Selected)
						{
							if (firstHandlingUnit == null)
								firstHandlingUnit = handlingUnit;
							selectedHandlingUnits.Add(handlingUnit);
						}
					}
				
					if (selectedHandlingUnits.Count > 0)
					{
						var externalDeviceDTO = await global::CalroRa.App.AXLEService.requestSuggestedPosition(firstHandlingUnit.LicensePlateId);
						string suggestedPosition;
						// For Load, the suggestion shown is the worker's active asset id, found
						// through the activity id that the position request returns. For Unload,
						// it is the position the server suggests.
						if (CalroRa.App.TransferOperation == "Load")
						{
							var workerAsset = await global::CalroRa.App.AXLEService.retrieveActiveAsset(externalDeviceDTO.HandlingUnitActivityId);
							suggestedPosition = workerAsset.SYTATIAAssetId;
						} else
						{
							suggestedPosition = externalDeviceDTO.SuggestedPosition;
						}

						var viewModel = new CalroRa.ViewModels.PositionSelectionViewModel()
						{
							ExternalDeviceDTO = externalDeviceDTO,
							EnteredDemand = firstHandlingUnit,
							SelectedHandlingUnits = selectedHandlingUnits,
							SuggestedPosition = suggestedPosition,
						};
						// Hidden before navigating so the dialog does not cover the next page; the
						// second HideLoading covers nothing selected and a failed request.
						UserDialogs.Instance.HideLoading();
						await this.Navigation.PushAsync(new CalroRa.Pages.PositionSelectionPage(viewModel, this.VM));
					}
				}
				catch (Exception ex)
				{
					global::CalroRa.Helpers.LogHelper.Exception(ex);
				}
				UserDialogs.Instance.HideLoading();
			}
		}
		
		/// <summary>
		/// Only Add events update the button. It always shows the first action in the collection,
		/// whichever item was added. StyleId carries that action's RecId, which ActionClicked
		/// parses back to find the action.
		/// </summary>
		void ActivityMasterActions_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (e.Action == NotifyCollectionChangedAction.Add)
			{
				CalroRa.Models.Tables.SYTATIAActivityAction activityAction = this.VM.ActivityActions.ToList().ElementAtOrDefault(0);
				this.ActionBtn.Text = activityAction.SYTATIAActionId;
				this.ActionBtn.StyleId = activityAction.SYTATIAActionRecId.ToString();
			}
		}

		public async void ActionClicked(object sender, EventArgs e)
		{
			lock(actionLock)
			{
				if (actionProcessing)
				{
					return;
				}
				actionProcessing = true;
			}
			
			try
			{
				var btn = (FlexButton)sender;
				// StyleId is set by ActivityMasterActions_CollectionChanged. SingleOrDefault gives
				// null when no action has that RecId, and then nothing happens.
				var action = this.VM.ActivityActions.SingleOrDefault(x => x.SYTATIAActionRecId == Convert.ToInt64(btn.StyleId));
				if (action != null)
				{
					var proceed = true;
					if (action.SYTATIAActionType == "Start")
					{
						// Starting an activity whose requested start date is later than today
						// needs the user's confirmation. Cancel sets proceed to false.
						if (this.VM.HandlingUnitActivity.RequestedStartDateTime.Date > DateTime.Today)
						{
							proceed = await DisplayAlert(global::CalroRa.Helpers.AppHelper.getCurLngLbl("Alert"), global::CalroRa.Helpers.AppHelper.getCurLngLbl("ActivityStartDateMsg"), global::CalroRa.Helpers.AppHelper.getCurLngLbl("Ok"), global::CalroRa.Helpers.AppHelper.getCurLngLbl("Cancel"));
						}
					}
					
					if (proceed)
					{
						var activityActionDB = new global::CalroRa.Models.DTOs.ActivityActionDTO()
						{
							SYTATIAActionType = action.SYTATIAActionType,
							ActivityActionRecId = action.SYTATIAActionRecId,
							ActivityTableRecId = this.VM.HandlingUnitActivity.ActivityRecId
						};
						
						// The action is saved locally and reported as queued before the sync call,
						// so it is kept even if the sync fails.
						var genericObjectDB = activityActionDB.SaveActivityActionDB();
						await global::CalroRa.Helpers.ToastHelper.Info(global::CalroRa.Helpers.AppHelper.getCurLngLbl("ActionQueuedMsg"), 2);
						
						//Send transaction to server
						var genericObjectDBs = await global::CalroRa.App.AXLEService.SyncCache(global::CalroRa.Enums.Enum.DBType.ActivityActionDB, activityActionDB.ActivityTableRecId);
						
						//This is to prevent when the actionDB record is not removed due to some other bug. We don't want to refresh everything at this point.
						var acts = global::CalroRa.Models.Tables.GenericObjectCacheDB.GetGenericObjectDBs(CalroRa.Enums.Enum.DBType.All);
						// If the saved record is gone from the cache after the sync, the activity
						// is reloaded to reflect the processed action. If the record is still
						// there, the reload is skipped.
						var act = acts.Find(x => x.Id == genericObjectDB.Id);
						
						if (act == null)
							await this.VM.reloadActivity();
						
						// Only Start and End actions pass through HandleGenericObjectResponse with
						// a success message. Any other action type gets no response handling here.
						if (action.SYTATIAActionType == "Start")
						{
							await global::CalroRa.Helpers.UIHelper.HandleGenericObjectResponse(genericObjectDB, genericObjectDBs, global::CalroRa.Helpers.AppHelper.getCurLngLbl("ActStartedSuccessMsg"));
						}
						else if (action.SYTATIAActionType == "End")
						{
							await global::CalroRa.Helpers.UIHelper.HandleGenericObjectResponse(genericObjectDB, genericObjectDBs, global::CalroRa.Helpers.AppHelper.getCurLngLbl("ActEndedSuccessMsg"));
						}
					}
				}
			}
			catch (Exception ex)
			{
				global::CalroRa.Helpers.LogHelper.Exception(ex);
				await global::CalroRa.Helpers.ToastHelper.Error(global::CalroRa.Helpers.AppHelper.getCurLngLbl("ActProcessingErrorMsg"), 2);
			}
			finally
			{
				// The flag is reset in finally, so an exception or an early return cannot leave
				// the button permanently ignored.
				lock(actionLock)
				{
					actionProcessing = false;
				}
			}
		}
	}
}
