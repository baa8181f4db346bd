/*
 * Backs a screen that lists the handling units of one activity sequence and lets the user filter
 * them by license plate. ExecuteLoadHandlingUnitsCommand fetches the unit rows from AXLEService
 * and maps each to a HandlingUnitDTO. The result is stored twice: in HandlingUnitListOriginal as
 * the unfiltered master, and in HandlingUnitList for display. Each change of SearchText runs
 * SearchCommand, which rebuilds HandlingUnitList from the master. reloadActivity refreshes the
 * activity and caches it locally, and ExecuteLoadNextActionsForActivityCommand fills
 * ActivityActions. Callers must set HandlingUnitActivity, HandlingUnitActivitySequence and
 * TransferOperation before loading.
 */
using Acr.UserDialogs;
using CalroRa.Helpers;
using CalroRa.Models;
using CalroRa.Models.DTOs;
using CalroRa.Models.Tables;
using CalroRa.Utils;
using MvvmHelpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace CalroRa.ViewModels
{
	public class ActivityHandlingUnitDetailsViewModel : BaseViewModel
	{

		/// <summary>
		/// Displayed list; after a search it holds only the matching subset of
		/// HandlingUnitListOriginal.
		/// </summary>
		public ObservableRangeCollection<HandlingUnitDTO> HandlingUnitList { get; }
		/// <summary>
		/// Full result of the last load; searches read it but never change it, so clearing a search
		/// can restore every unit.
		/// </summary>
		public List<HandlingUnitDTO> HandlingUnitListOriginal { get; }


		public ObservableRangeCollection<SYTATIAActivityAction> ActivityActions { get; }
		/// <summary>
		/// Only the exact values "Load" or "Unload" make the third argument to
		/// GetSYTATIAActivityHandlingUnits true; any other value, including null, passes false.
		/// </summary>
		public string TransferOperation { get; set; }

		SYTATIAActivity handlingUnitActivity;
		public SYTATIAActivity HandlingUnitActivity
		{
			get { return handlingUnitActivity; }
			set { SetProperty(ref handlingUnitActivity, value); }
		}

		long handlingUnitActivityLine;
		public long HandlingUnitActivityLine
		{
			get { return handlingUnitActivityLine; }
			set { SetProperty(ref handlingUnitActivityLine, value); }
		}

		int handlingUnitActivitySequence;
		public int HandlingUnitActivitySequence
		{
			get { return handlingUnitActivitySequence; }
			set { SetProperty(ref handlingUnitActivitySequence, value); }
		}

		string activityStatusId;
		public string ActivityStatusId
		{
			get { return activityStatusId; }
			set { SetProperty(ref activityStatusId, value); }
		}

		string activityStatusColor;
		public string ActivityStatusColor
		{
			get { return activityStatusColor; }
			set { SetProperty(ref activityStatusColor, value); }
		}

		/// <summary>
		/// Set by the page; every unit's SelectedAction calls Unfocus on it, so it must be assigned
		/// before a unit can be selected.
		/// </summary>
		public SearchBar SearchBox { get; set; }

		string _searchText = "";

		string filterHULbl;
		public string FilterHULbl
		{
			get { return filterHULbl; }
			set { SetProperty(ref filterHULbl, value); }
		}

		string nextLbl;
		public string NextLbl
		{
			get { return nextLbl; }
			set { SetProperty(ref nextLbl, value); }
		}

		public string SearchText
		{
			get => _searchText;
			set
			{
				// The search runs on each keystroke; CanExecute is false while busy or before any
				// unit is loaded, and then the text is stored without filtering.
				SetProperty(ref _searchText, value);

				if (SearchCommand.CanExecute(null))
					SearchCommand.Execute(null);
			}
		}

		public ActivityHandlingUnitDetailsViewModel()
		{
			HandlingUnitList = new ObservableRangeCollection<HandlingUnitDTO>();
			HandlingUnitListOriginal = new List<HandlingUnitDTO>();			
			ActivityActions = new ObservableRangeCollection<SYTATIAActivityAction>();
			setLabels();
		}

		Command loadHandlingUnitsCommand;
		public Command LoadHandlingUnitsCommand => loadHandlingUnitsCommand ?? (loadHandlingUnitsCommand = new Command(async () => await ExecuteLoadHandlingUnitsCommand()));

		/// <summary>
		/// Needs HandlingUnitActivity already set, because its ActivityRecId is used to fetch the
		/// fresh copy that replaces it; the status fields are then copied so bindings update.
		/// </summary>
		public async Task reloadActivity()
		{
			HandlingUnitActivity = await App.AXLEService.GetSYTATIADockModeActivity(HandlingUnitActivity.ActivityRecId);
			ActivityStatusId = HandlingUnitActivity.StatusId;
			ActivityStatusColor = HandlingUnitActivity.HexColorReadable;

			// Creates the table if it is missing, so the InsertOrReplace that follows has a table
			// to write to.
			if (!App.Database.TableExists<SYTATIAActivity>())
				App.Database.ResetTable<SYTATIAActivity>();

			App.Database.InsertOrReplace(HandlingUnitActivity);
		}


		public async Task ExecuteLoadHandlingUnitsCommand()
		{
			// A second call while a load is in progress returns at once instead of starting an
			// overlapping fetch.
			if (IsBusy)
				return;
			try
			{
				IsBusy = true;
				UserDialogs.Instance.ShowLoading(AppHelper.getCurLngLbl("LoadingMsg"));

				List<SYTATIAActivityHandlingUnit> actLineHUList = await App.AXLEService.GetSYTATIAActivityHandlingUnits(handlingUnitActivity.ActivityRecId, handlingUnitActivitySequence,
					TransferOperation == "Load" || TransferOperation == "Unload");

				// Cleared before the null check, so a failed fetch empties the master list but
				// leaves the displayed list as it was, and search stays disabled.
				HandlingUnitListOriginal.Clear();
				if (actLineHUList == null)
				{
					// The early return still runs the finally block, so the loading dialog is
					// hidden and IsBusy is reset.
					await ToastHelper.Error(AppHelper.getCurLngLbl("LoadingHUErrorMsg"), 2);
					return; 
				}



				var handlingUnitList = new List<HandlingUnitDTO>();
				foreach (var actLineHandlingUnit in actLineHUList)
				{
					// Rows are grouped by name plus LogisticsTableRecId; e.g. two rows for one
					// unit with sequences 2 and 3 both get 3. Duplicate rows are not removed, and
					// each still yields its own DTO.
					var maxActLineSeq = actLineHUList.FindAll(act => act.HandlingUnitName == actLineHandlingUnit.HandlingUnitName && act.LogisticsTableRecId == actLineHandlingUnit.LogisticsTableRecId).
						Max(act => act.ActivityLineSequence);

					var handlingUnit = new HandlingUnitDTO
					{
						Name = actLineHandlingUnit.HandlingUnitName,
						Qty = (decimal)actLineHandlingUnit.Qty,
						Weight = actLineHandlingUnit.Weight,
						ItemId = actLineHandlingUnit.ItemId,
						LicensePlateId = actLineHandlingUnit.LicensePlateId,
						LogisticsTableRecId = actLineHandlingUnit.LogisticsTableRecId,
						PositionId = actLineHandlingUnit.LocationName,
						DestinationState = actLineHandlingUnit.DestinationState,
						DestinationStreet = actLineHandlingUnit.DestinationStreet,
						DestinationCity = actLineHandlingUnit.DestinationCity,
						DestinationZipCode = actLineHandlingUnit.DestinationZipCode,
						DestinationName = actLineHandlingUnit.DestinationName,
						HandlingUnitNextActivity = actLineHandlingUnit.HandlingUnitNextActivity,
						HandlingUnitNextSequence = actLineHandlingUnit.HandlingUnitNextSequence,
						//For HU list to display the proper Activity Sequence
						//We use the max in case of duplicates (which exist for move operations)
						//to have the sequence of the HU for the next activity
						ActivityLineSequence = maxActLineSeq,
						ActivityId = actLineHandlingUnit.ActivityId,
						ActivityLineRecId = actLineHandlingUnit.ActivityLineLogisticsLineRecId,
						ActivityRecId = actLineHandlingUnit.ActivityTableRecId,
						HandlingUnitRecId = actLineHandlingUnit.HandlingUnitRecId,
						Complete = actLineHandlingUnit.Complete,
						LogisticsOrderId = actLineHandlingUnit.LogisticsOrderId,
						CustName = actLineHandlingUnit.CustName,
						SelectedAction = () =>
						{
							// Posted to the main thread, since the search box is a UI element and
							// the action may be invoked from elsewhere.
							Device.BeginInvokeOnMainThread(() =>
							{
								SearchBox.Unfocus();
							});
						}
					};

					handlingUnitList.Add(handlingUnit);
				}
				HandlingUnitListOriginal.AddRange(handlingUnitList);
				// Replaced even when empty, so units gone from the server leave the list.
				HandlingUnitList.ReplaceRange(handlingUnitList);

			}
			catch (Exception ex)
			{
				// Errors are logged, not rethrown; the lists keep whatever state they reached
				// before the failure.
				LogHelper.Exception(ex);
			}
			finally
			{
				UserDialogs.Instance.HideLoading();
				IsBusy = false;
			}
		}

		Command loadNextActionsForActivityCommand;
		public Command LoadNextActionsForActivityCommand => loadNextActionsForActivityCommand ?? (loadNextActionsForActivityCommand = new Command(async () => await ExecuteLoadNextActionsForActivityCommand()));

		public void setLabels()
		{
			Title = AppHelper.getCurLngLbl("HUDetails");
			FilterHULbl = AppHelper.getCurLngLbl("HUFilter");
			NextLbl = AppHelper.getCurLngLbl("Next");
		}
		/// <summary>
		/// When StartDateTime equals Constants.MinDate, the "Start" action set is fetched;
		/// otherwise the "End" set is fetched. Either set is filtered to the ids returned by
		/// GetNextActionIdsForActivity.
		/// </summary>
		public async Task ExecuteLoadNextActionsForActivityCommand()
		{
			try
			{
				if (HandlingUnitActivity.StartDateTime == Constants.MinDate)
				{
					var actInput = new ValidActionsForActivityDTO
					{
						SYTATIAActivityTableRefRecId = HandlingUnitActivity.ActivityRecId,
						HcmWorkerRecId = Settings.ActiveWorkerId,
					};

					var version = AppInfo.VersionString;

					// The app version must have at least three dot-separated numeric parts; e.g.
					// "1.4.12" gives major 1, minor 4, build 12 and SYTATIAVersion 1412. A shorter
					// or non-numeric version throws, and the catch block only logs it.
					var versionArr = version.Split('.');

					actInput.SYTATIAMajorVersion = Convert.ToInt32(versionArr[0]);
					actInput.SYTATIAMinorVersion = Convert.ToInt32(versionArr[1]);
					actInput.SYTATIABuildVersion = Convert.ToInt32(versionArr[2]);
					actInput.SYTATIAVersion = Convert.ToInt32(version.Replace(".", ""));

					var data = await App.AXLEService.GetNextActionIdsForActivity(JsonConvert.SerializeObject(actInput));
					// With no available ids, ActivityActions is left unchanged and keeps the
					// actions from any earlier call.
					if (data.AvailableActionIds.Count > 0)
					{
						var actions = (await App.AXLEService.GetSingleAction("Start")).Where(x => data.AvailableActionIds.Contains(x.SYTATIAActionRecId)).ToList();

						if (ActivityActions != null)
						{
							ActivityActions.Clear();
						}

						ActivityActions.AddRange(actions, System.Collections.Specialized.NotifyCollectionChangedAction.Add);
					}
				}
				else
				{

					var actInput = new ValidActionsForActivityDTO
					{
						SYTATIAActivityTableRefRecId = HandlingUnitActivity.ActivityRecId,
						HcmWorkerRecId = Settings.ActiveWorkerId,
					};

					var version = AppInfo.VersionString;

					var versionArr = version.Split('.');

					actInput.SYTATIAMajorVersion = Convert.ToInt32(versionArr[0]);
					actInput.SYTATIAMinorVersion = Convert.ToInt32(versionArr[1]);
					actInput.SYTATIABuildVersion = Convert.ToInt32(versionArr[2]);
					actInput.SYTATIAVersion = Convert.ToInt32(version.Replace(".", ""));

					var data = await App.AXLEService.GetNextActionIdsForActivity(JsonConvert.SerializeObject(actInput));
					if (data.AvailableActionIds.Count > 0)
					{
						// Same steps as the Start branch, but with the "End" action set.
						var actions = (await App.AXLEService.GetSingleAction("End")).Where(x => data.AvailableActionIds.Contains(x.SYTATIAActionRecId)).ToList();

						if (ActivityActions != null)
						{
							ActivityActions.Clear();
						}

						ActivityActions.AddRange(actions, System.Collections.Specialized.NotifyCollectionChangedAction.Add);
					}
				}
			}
			catch (Exception ex)
			{
				LogHelper.Exception(ex, false);
			}
		}

		Command searchCommand;
		/// <summary>
		/// Created once and cached; its CanExecute predicate is evaluated afresh on each check, so
		/// it follows IsBusy and the master list size.
		/// </summary>
		public Command SearchCommand =>
			searchCommand = searchCommand ?? new Command(DoSearchCommand, () => IsNotBusy && HandlingUnitListOriginal.Count > 0);

		/// <summary>
		/// Blank text restores the full list. Otherwise the text is split on spaces, lowercased and
		/// stripped of apostrophes, and a unit matches only when its license plate contains every
		/// word. E.g. "ab 12" matches "AB-0012". Empty words from doubled spaces match every plate.
		/// </summary>
		void DoSearchCommand()
		{
			var resultList = new List<HandlingUnitDTO>();

			if (string.IsNullOrWhiteSpace(SearchText))
				resultList.AddRange(HandlingUnitListOriginal);
			else
			{
				var searchStrings = SearchText.Split(' ').Select(x => x.ToLower().Replace("'", "")).ToArray();

				var lplateMatch = HandlingUnitListOriginal.Where(b => searchStrings.All(word => b.LicensePlateId.ToLower().Replace("'", "").Contains(word)));

				if (lplateMatch.Any())
					resultList.AddRange(lplateMatch);

			}

			// Always cleared first, so a search with no matches leaves the displayed list empty.
			HandlingUnitList.Clear();
			if (resultList.Count > 0)
			{

				HandlingUnitList.ReplaceRange(resultList);
			}
		}
	}
}
