/*
 * Shows one activity's stop lines, a grid of action buttons and, on UWP with a Bing Maps key, a
 * hidden map with pins and a route, and turns button taps into actions that are saved locally and
 * then synced. The constructor wires the toolbar commands and subscribes to the view model's
 * collections. When the action list is reset, the button grid is rebuilt two per row; when the
 * line list changes, the pins are redrawn and a route is requested on a background task.
 * OnAppearing loads data once and starts GPS for an activity in use. ActionClicked applies the
 * Start, End, Depart and Arrive rules, queues the action, syncs it and reloads.
 */
using Flex.Controls;
using RallaNex;
using RallaNex.Common;
using RallaNex.Common.Models;
using Plugin.Messaging;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Acr.UserDialogs;
using CalroRa.Controls;
using static CalroRa.Enums.Enum;
using CalroRa.Helpers;
using CalroRa.Models;
using CalroRa.Models.DTOs;
using CalroRa.Models.Tables;
using CalroRa.Pages.Extended;
using CalroRa.Utils;
using CalroRa.ViewModels;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;
using Xamarin.Forms.Xaml;
using Constants = CalroRa.Utils.Constants;
using Pin = Xamarin.Forms.GoogleMaps.Pin;
using PinType = Xamarin.Forms.GoogleMaps.PinType;
using Map = Xamarin.Forms.GoogleMaps.Map;

namespace CalroRa.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ActivityExecutionPage : CalroRa.Pages.Extended.ExtendedContentPage
    {
        /// <summary>
        /// Route points set by the background route task after reduction, and read by the Map
        /// toolbar command to frame the region. They stay null until a route has been computed.
        /// </summary>
        private List<Position> Positions { get; set; }
        /// <summary>
        /// Set on the first OnAppearing so the activity load, the inspection load and the GPS start
        /// happen once for each page instance.
        /// </summary>
        private bool Init { get; set; }
        /// <summary>
        /// Created only when the map exists. It is removed from the toolbar on every change to the
        /// line list and put back only after a route with more than one point is drawn.
        /// </summary>
        private ToolbarItem ToolBarMap { get; }
        /// <summary>
        /// Stays null unless setupMap ran, and every use of the map below checks for that.
        /// </summary>
        private Map map { get; set; }

        /// <summary>
        /// Guards actionProcessing so that only one action tap is handled at a time across all the
        /// action buttons.
        /// </summary>
        object actionLock = new object();
        bool actionProcessing = false;

        private ActivityExecutionViewModel VM { get; }

        #region Constructor
        public ActivityExecutionPage(SYTATIAActivity activity)
        {
            // Must come first, because setupMap adds to MapDetails, and listview and actionGrid
            // are used further down.
            InitializeComponent();

            //Load map if what platform we are at && map key has been setup
            if ((Device.RuntimePlatform == "UWP" && Settings.BingMapsKey != ""))
            {
                // On any other platform, or with an empty key, the map stays null, so the map
                // button, the pins and the route are all skipped.
                setupMap();
            }
               

            if (map != null)
            {
                // The camera starts on a fixed position at zoom 9 until the Map command frames the
                // route with MoveToRegion.
                map.InitialCameraUpdate = CameraUpdateFactory.NewPositionZoom(new Position(39.50, -98.35), 9);
                // Tapping a pin shows its label as a two-second info toast.
                map.PinClicked += async (sender, e) =>
                {
                    // Marks the tap as handled before the await, while the map still reads it, so
                    // the map's own pin handling does not also run.
                    e.Handled = true;
                    await ToastHelper.Info(e.Pin.Label, 2);
                };
            }
            
            // The view model is both the binding source and the owner of the collections whose
            // change events drive the grid and the map below.
            BindingContext = VM = new ActivityExecutionViewModel(activity);

            //Add refresh option to the toolbar                    
            var ToolBarRefresh = ToolBarHelper.GenerateToolbarButton(AppHelper.getCurLngLbl("Refresh"), new Command(async () =>
            {
                // The dialog covers the whole reload and is hidden once LoadActivityData
                // completes.
                UserDialogs.Instance.ShowLoading(AppHelper.getCurLngLbl("LoadingMsg"));
                await VM.LoadActivityData();
                UserDialogs.Instance.HideLoading();
            }),ToolBarHelper.ToolbarSide.right);
            ToolbarItems.Add(ToolBarRefresh);

            //Add map option to the toolbar
            if (map != null)
            {
                // The command is only created here.
                // ActivityLineLogisticsLineList_CollectionChanged puts it on the toolbar once a
                // route exists.
                ToolBarMap = ToolBarHelper.GenerateToolbarButton(AppHelper.getCurLngLbl("Map"), new Command(async () =>
                {
                    try
                    {
                        // The same button both shows and hides the map, and it frames the route
                        // only when the map becomes visible.
                        map.IsVisible = !map.IsVisible;

                        //we need to give a dealy due to the listview height change not happening imidiately
                        if (map.IsVisible)
                        {
                            await Task.Delay(100);
                            // MapSpan.FromPositions builds a region that spans every route point,
                            // so the whole route fits on screen.
                            var mapSpan = MapSpan.FromPositions(Positions);
                            map.MoveToRegion(mapSpan);
                        }

                    }
                    catch (Exception ex)
                    {
                        // Errors while toggling or framing are passed to ex.Exception() and are
                        // not rethrown, so the command never surfaces them.
                        ex.Exception();
                    }
                }));
            }

            //Add image note option to the toolbar
            var ToolBarImage = ToolBarHelper.GenerateToolbarButton(AppHelper.getCurLngLbl("Camera"), new Command(async () =>
            {
                // The overload with no lines attaches the photo to the activity itself rather than
                // to a stop.
                await CaptureImageAndNote();
            }));
            ToolbarItems.Add(ToolBarImage);

            var ToolBarQuickNav = ToolBarHelper.GenerateToolbarButton(AppHelper.getCurLngLbl("Options"), new Command(async () =>
            {
                // buildQuickNavOptions returns null when no option applies, and the popup receives
                // that value as it is.
                await Navigation.PushPopupAsync(new QuickNavigationPopup(buildQuickNavOptions()));
            }));
            ToolbarItems.Add(ToolBarQuickNav);

            // Any change to the lines redraws the pins and the route, but only a Reset of the
            // actions rebuilds the button grid.
            VM.ActivityLineLogisticsLineList.CollectionChanged += ActivityLineLogisticsLineList_CollectionChanged;
            VM.ActivityActions.CollectionChanged += ActivityMasterActions_CollectionChanged;

            // Every row of the stop list is drawn with a new ActivityLineCellView.
            listview.ItemTemplate = new DataTemplate(() =>
            {
                return new ActivityLineCellView();
            });

            // This cleanup undoes what the constructor sets up below: it stops GPS, detaches
            // OnGPSStarted and clears App.CurrentActivity.
            CustomPoppedAction = () =>
            {
                App.GPS.StopGPS();
                App.GPS.GPSStarted -= OnGPSStarted;
                App.CurrentActivity = null;
            };

            //Hold code for pop calls and GPS
            App.CurrentActivity = VM.Activity;

            // The handler hides the "Starting GPS..." dialog that is shown before each StartGPS
            // call.
            App.GPS.GPSStarted += OnGPSStarted;
        }

        /// <summary>
        /// Builds the button-to-action map for the quick navigation popup. Collection data comes
        /// first, and only when the activity has collection entries. Then each entry in
        /// OrderPermissions is handled in order: "Inspection" and "Tasks" each add a button, and
        /// any other value adds nothing.
        /// </summary>
        protected Dictionary<Button, Action> buildQuickNavOptions()
        {           
            Dictionary<Button, Action> quickNavDict = new Dictionary<Button, Action>();

            if (VM.ActivityCollectionList.Count > 0)
            {
                quickNavDict = buildCollectionDataBtn(quickNavDict);
            }

            foreach (SYTATIAMobilePermissionDTO permissionOption in Settings.Permissions.OrderPermissions)
            {
                switch (permissionOption.MobilePermissionsOptions) {
                    case "Inspection":
                        quickNavDict = buildInspectionBtn(quickNavDict);
                        break;
                    case "Tasks":
                        quickNavDict = buildTasksBtn(quickNavDict);
                        break;                    
                }                
            }

            //If there are no options, then remove the dict
            if (quickNavDict.Count == 0) quickNavDict = null;

            return quickNavDict;
        }
        /// <summary>
        /// Adds to the dictionary it is given and returns that same instance, so the reassignment
        /// in the caller keeps the same object.
        /// </summary>
        private Dictionary<Button, Action> buildCollectionDataBtn(Dictionary<Button, Action> quickNavDict)
        {                
            Button btn = new Button();
            btn.Text = AppHelper.getCurLngLbl("CollectionData");
            btn.BackgroundColor = Color.Transparent;

            // The async lambda becomes an async void Action, so whoever invokes it does not wait
            // for the navigation to finish.
            var nextAction = new Action(async () =>
            {
                await Navigation.PushAsync(new ActivityCollectionDataPage(VM.Activity, VM.ActivityCollectionList));
            });

            quickNavDict.Add(btn, nextAction);

            return quickNavDict;
        }
        /// <summary>
        /// Adds an Inspection button. Its action fetches the inspection types when tapped, under a
        /// loading dialog, and then opens InspectionTypePage with a view model carrying the current
        /// activity.
        /// </summary>
        private Dictionary<Button, Action> buildInspectionBtn(Dictionary<Button, Action> quickNavDict)
        {           
            Button btn = new Button();
            btn.Text = AppHelper.getCurLngLbl("Inspection");
            btn.BackgroundColor = Color.Transparent;

            var nextAction = new Action(async () =>
            {
                InspectionViewModel inspectionViewModel = new InspectionViewModel();
                inspectionViewModel.Activity = VM.Activity;

                UserDialogs.Instance.ShowLoading(AppHelper.getCurLngLbl("LoadingMsg"));
                inspectionViewModel.InspectionTypeOptions = await App.AXLEService.GetInspectionTypes();
                UserDialogs.Instance.HideLoading();

                await Navigation.PushAsync(new InspectionTypePage(inspectionViewModel));
                               
            });

            quickNavDict.Add(btn, nextAction);

            return quickNavDict;
        }
        /// <summary>
        /// Adds a Tasks button that opens ActivityTasksPage for the current activity.
        /// </summary>
        private Dictionary<Button, Action> buildTasksBtn(Dictionary<Button, Action> quickNavDict)
        {
            Button btn = new Button();
            btn.Text = AppHelper.getCurLngLbl("Tasks");
            btn.BackgroundColor = Color.Transparent;

            var nextAction = new Action(async () =>
            {
                await Navigation.PushAsync(new ActivityTasksPage(VM.Activity));
            });

            quickNavDict.Add(btn, nextAction);

            return quickNavDict;
        }

        /// <summary>
        /// Subscribed to App.GPS.GPSStarted. It only closes the loading dialog shown before
        /// StartGPS in OnAppearing and in ActionClicked.
        /// </summary>
        public void OnGPSStarted(object sender, EventArgs e)
        {
            UserDialogs.Instance.HideLoading();
        }

        /// <summary>
        /// On the first appearance it loads the activity, then the inspection data, and starts GPS
        /// when the activity is InUse. Later appearances only close any loading dialog that is
        /// still open.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();

            if (!Init)
            {
                // Init is set before the awaits, so an appearance that happens while loading is
                // still running takes the else branch and does not load a second time.
                Init = true;
                await VM.LoadActivityData();
                await LoadInspectionData();

                UserDialogs.Instance.HideLoading();

                if (VM.Activity.InUse)
                {
                    // This dialog stays open until GPSStarted fires and OnGPSStarted hides it.
                    UserDialogs.Instance.ShowLoading("Starting GPS...");
                    await App.GPS.StartGPS();
                }
            }
            else
            {
                UserDialogs.Instance.HideLoading();                
            }
        }

        /// <summary>
        /// Creates a hidden 320 by 240 map inside MapDetails. Only the Map toolbar command makes it
        /// visible.
        /// </summary>
        protected void setupMap()
        {

            map = new Map();
            map.WidthRequest = 320;
            map.HeightRequest = 240;
            map.IsVisible = false;
            MapDetails.Children.Add(map);


        }

        /// <summary>
        /// Runs the four inspection requests one after another, each awaited before the next. Their
        /// return values are not kept here.
        /// </summary>
        private async Task LoadInspectionData() 
        {
            await App.AXLEService.GetInspectionTypes();
            await App.AXLEService.GetInspectionTypeCodes();
            await App.AXLEService.GetInspectionCodes();
            await App.AXLEService.GetInspectionCodeOptions();

        }

        /// <summary>
        /// The overload with no lines; the photo is linked to the activity.
        /// </summary>
        private async Task CaptureImageAndNote()
        {
            await CaptureImageAndNote(null);
        }

        /// <summary>
        /// Chooses which line a photo belongs to, then captures it, asks for a note, saves the
        /// upload locally and syncs it. A single line is used directly. With several lines, their
        /// distinct non-empty LogisticsOrderIDs decide: one ID is used without asking, and several
        /// IDs bring up a choice list. For example, IDs A, A and B give the list [A, B], and
        /// choosing B links the first line with B. If there are no IDs, or the list is null,
        /// activityLine stays null and the photo goes to the activity.
        /// </summary>
        private async Task CaptureImageAndNote(List<SYTATIAActivityLineLogisticsLine> activityLineLogisticsLines)
        {
            
            SYTATIAActivityLineLogisticsLine activityLine = null;

            //if there are more than one activity line associated with this, either prompt selection, or link to the first one.
            if (activityLineLogisticsLines != null)
            {
                //if just one, set it
                if (activityLineLogisticsLines.Count == 1) 
                {
                    activityLine = activityLineLogisticsLines[0];
                } else
                {

                    List<string> logorderIdList = new List<string>();
                    //find out how many activity logorder id's there are
                    foreach (SYTATIAActivityLineLogisticsLine l in activityLineLogisticsLines)
                    {
                        // Skips blank IDs and drops duplicates, so the choice list holds each
                        // order once.
                        if (!string.IsNullOrEmpty(l.LogisticsOrderID) && !logorderIdList.Contains(l.LogisticsOrderID))
                            logorderIdList.Add(l.LogisticsOrderID);
                    }


                    if (logorderIdList.Count > 0)
                    {
                        string logORderResult = "";

                        //if only one is listed, don't bother them with a selection list
                        if (logorderIdList.Count == 1) { 
                            logORderResult = logorderIdList[0];
                        } else {
                            //If more than one, alert the driver it's not linked to all      
                            logORderResult = await DisplayActionSheet(AppHelper.getCurLngLbl("LOIdSel"), "Cancel", null, logorderIdList.ToArray());
                            // The result is compared with the same "Cancel" text passed as the
                            // cancel button, and cancelling ends the method before the camera
                            // opens.
                            if (logORderResult == "Cancel") return;
                        }
                        // Links the photo to the first line carrying the chosen ID.
                        activityLine = activityLineLogisticsLines.FirstOrDefault(x => x.LogisticsOrderID == logORderResult);
                    }

                }
            }


            // A null photo ends the method: no note is asked for and nothing is uploaded.
            byte[] photo = await CameraHelper.GetPhoto();

            if (photo != null)
            {

                var note = await Helpers.VMHelper.InputDialog.AskForString(AppHelper.getCurLngLbl("InclImgNoteMsg"), AppHelper.getCurLngLbl("Note"));

                UserDialogs.Instance.ShowLoading(AppHelper.getCurLngLbl("UploadingImg")); 

                // The parameter record supplies the document type used for images.
                SYTATIAParameter parameter = await App.AXLEService.GetSYTATIAParameter();
                
                ActivityDocumentRefActionDTO activityDocumentRefActionDB = new ActivityDocumentRefActionDTO
                {
                     ActivityTableRecId = VM.Activity.ActivityRecId
                    ,Image = photo
                    ,Note = note
                    ,DocumentType = parameter.SYTATIADocuTypeImage
                };

                // The reference pair points either at the chosen stop line or at the activity
                // record.
                if (activityLine != null)
                {
                    activityDocumentRefActionDB.RefTableId = activityLine.ActivityLineTableId;
                    activityDocumentRefActionDB.RefRecId = activityLine.ActivityLineRecId;
                }
                else
                {
                    activityDocumentRefActionDB.RefTableId = VM.Activity.ActivityTableId;
                    activityDocumentRefActionDB.RefRecId = VM.Activity.ActivityRecId;
                }

                // The upload is saved locally before the sync, which is why the queued toast
                // appears before any server response.
                GenericObjectCacheDB genericObjectDB = activityDocumentRefActionDB.SaveActivityDocumentRefActionDB();
                UserDialogs.Instance.HideLoading();

                await ToastHelper.Info(AppHelper.getCurLngLbl("ActionQueuedMsg"));

                // Syncs the cached ActivityDocumentRefActionDB entries for this activity. The
                // saved entry and the response are then passed to HandleGenericObjectResponse with
                // the uploaded message.
                List<GenericObjectCacheDB> responseGenericObjectCacheDBs = await App.AXLEService.SyncCache(DBType.ActivityDocumentRefActionDB, activityDocumentRefActionDB.ActivityTableRecId, false);                
                await UIHelper.HandleGenericObjectResponse(genericObjectDB, responseGenericObjectCacheDBs, AppHelper.getCurLngLbl("ImgUploaded"));            
            }
        }

        /// <summary>
        /// Only Reset rebuilds the grid. Add, Remove and Replace notifications leave the buttons as
        /// they are.
        /// </summary>
        private void ActivityMasterActions_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                //Clear the grid of all buttons
                actionGrid.Children.Clear();


                List<SYTATIAActivityAction> ActivityActionList = VM.ActivityActions.ToList();


                // Integer division plus the odd-count step below gives the ceiling of half the
                // count. With zero actions there are zero rows and the grid stays empty.
                int rows = ActivityActionList.Count / 2;

                //determines an odd numb of rows, and makes the count one more so they all generate
                // ie ActivityActionList.Count = 5 (3) rows, ActivityActionList.Count = 4 (2) rows, ActivityActionList.Count = 6 (3) rows
                if (ActivityActionList.Count % 2 != 0)
                {
                    rows += 1;
                }

                // A new row collection replaces the old one, so rows do not pile up across resets.
                actionGrid.RowDefinitions = new RowDefinitionCollection();
                int listCounter = 0;
                for (int i = 0; i < rows; i++)
                {
                    actionGrid.RowDefinitions.Add(new RowDefinition { Height = 50 });

                    // The first slot of each row always holds an action. With n actions and
                    // ceil(n/2) rows, index 2i is always below n.
                    SYTATIAActivityAction firstAction = ActivityActionList.ElementAtOrDefault(listCounter);
                    GenerateActionButton(firstAction, i, 0);
                    listCounter++;

                    SYTATIAActivityAction secondAction = ActivityActionList.ElementAtOrDefault(listCounter);
                    // The second slot is empty only in the last row when the count is odd, which
                    // leaves one button in the left column.
                    if (secondAction != null)
                    {
                        GenerateActionButton(secondAction, i, 1);
                        listCounter++;
                    }

                }
            }
        }

        /// <summary>
        /// Runs for every kind of change to the stop lines. It resizes the list, redraws the pins
        /// and, when allowed, requests a route on a background task.
        /// </summary>
        private async void ActivityLineLogisticsLineList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The Map button is hidden until a fresh route has been drawn for the new set of
            // lines.
            ToolbarItems.Remove(ToolBarMap);

            // The list height is the start height of one line times the number of lines. For
            // example, 3 lines give three times that height, and 0 lines give 0.
            listview.HeightRequest = AppHelper.GetActivityLineListStartHeight() * (VM.ActivityLineLogisticsLineList.Count);

            if (map != null)
            {
                map.Pins.Clear();
                foreach (SYTATIAActivityLineLogisticsLine Line in VM.ActivityLineLogisticsLineList)
                {
                    //Check if flagged as lat long errors
                    if (Line.Latitude == 0f || Line.Longitude == 0f)
                    {
                        // Pins already added stay on the map, but later lines get no pin and no
                        // route is requested.
                        await DisplayAlert(AppHelper.getCurLngLbl("Error"), $"{Line.LocationName}: {AppHelper.getCurLngLbl("LatLongErrorMsg")}", AppHelper.getCurLngLbl("Ok"));
                        return;
                    }


                    Pin pin = new Pin
                    {
                        Type = PinType.Place,
                        Address = Line.AddressFull,
                        Position = new Position((double)Line.Latitude, (double)Line.Longitude),
                        Label = Line.LocationName,
                        Icon = BitmapDescriptorFactory.DefaultMarker(Line.Completed ? Color.Green : Color.Black)
                    };

                    // The pins are cleared above, so each change to the collection draws the stops
                    // once, in their current colours.
                    map.Pins.Add(pin);
                }


                // A single line gets an error toast and no route request, though its pin stays.
                if (VM.ActivityLineLogisticsLineList.Count == 1)
                {
                    //Traffic will cause error in polyline rendering for single lines
                    await ToastHelper.Error(AppHelper.getCurLngLbl("DirRenderErrorMsg"), 2);
                    return;
                }
                // Without a directions key only the pins are shown.
                if (String.IsNullOrWhiteSpace(Settings.GoogleDirectionsKey))
                {
                    await ToastHelper.Info(AppHelper.getCurLngLbl("GoogleDirKeyErrorMsg"), 2);
                    return;
                }

                //This should happen off the main thread
                Task.Run(() =>
                {

                    try
                    {
                        // Sends the stop coordinates, converted to double and in list order, with
                        // the "Google" provider name and the directions key.
                        ExternalMapsLatLongResponse response = MapsDirection.GetRouteLatLongData(
                        VM.ActivityLineLogisticsLineList.Select(l => new LatLongDTO { Latitude = Convert.ToDouble(l.Latitude), Longitude = Convert.ToDouble(l.Longitude) }).ToArray(),
                        "Google",
                        Settings.GoogleDirectionsKey);


                        // Positions is replaced rather than added to. Each sub-route is reduced by
                        // MapPositionReductionHelper and appended in the order the dictionary
                        // yields its keys.
                        Positions = new List<Position>();

                        foreach (int subroute in response.LatLongDTOs.Keys)
                        {
                            Positions.AddRange(MapPositionReductionHelper.initiatePositionReduction(response.LatLongDTOs[subroute]));
                        }

                        // With zero points nothing is drawn and the Map button stays off the
                        // toolbar.
                        if (Positions.Count > 0)
                        {
                            Device.BeginInvokeOnMainThread(async () =>
                            {

                                // A single point cannot form a route, so an address validation
                                // alert is shown and no polyline or Map button is added.
                                if (Positions.Count == 1)
                                {
                                    await DisplayAlert(AppHelper.getCurLngLbl("Alert"), AppHelper.getCurLngLbl("ValidateActLineAddrErrorMsg"), AppHelper.getCurLngLbl("Ok"));
                                    return;
                                }

                                // Puts the Map button first on the toolbar now that a route exists
                                // to frame.
                                ToolbarItems.Insert(0, ToolBarMap);

                                // Clearing first keeps exactly one route line on the map.
                                map.Polylines.Clear();
                                Polyline polyline = new Polyline();

                                foreach (Position p in Positions)
                                {
                                    polyline.Positions.Add(p);
                                }

                                polyline.StrokeColor = Color.Blue;
                                polyline.StrokeWidth = 5;
                                map.Polylines.Add(polyline);

                            });
                        }
                    }
                    catch (Exception ex)
                    {
                        ex.Exception();
                    }

                });

            }
        }

        /// <summary>
        /// Creates one styled FlexButton for an action. StyleId carries the action's RecId as a
        /// string, and ActionClicked reads it back with Convert.ToInt64. The button is disabled
        /// when the activity is Unavailable and is placed at the given column and row.
        /// </summary>
        private void GenerateActionButton(SYTATIAActivityAction action, int rowIndex, int columnIndex)
        {

            FlexButton actionButton = new FlexButton
            {
                Style = (Style)Application.Current.Resources["ActionButton"],
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Text = action.SYTATIAActionId,
                StyleId = action.SYTATIAActionRecId.ToString(),
                AutomationId = action.SYTATIAActionId.ToString()                
            };
            // Every action button shares the single ActionClicked handler.
            actionButton.Clicked += ActionClicked;            

            if (VM.Activity.Unavailable)
            {
                actionButton.IsEnabled = false;
            }

            actionGrid.Children.Add(actionButton, columnIndex, rowIndex);
        }

        /// <summary>
        /// This will handle all actions that occur on this screen
        /// </summary>
        public async void ActionClicked(object sender, EventArgs e)
        {
            //thread lock
            lock (actionLock)
            {
                // A tap made while another action is still being handled returns with no effect.
                // The finally block clears the flag.
                if (actionProcessing)
                    return;

                actionProcessing = true;
            }
                        

            try
            {
                FlexButton btn = (FlexButton)sender;

                // Finds the action by the RecId stored in the button's StyleId.
                var action = VM.ActivityActions.SingleOrDefault(x => x.SYTATIAActionRecId == Convert.ToInt64(btn.StyleId));

                // Until the activity has a StartDateTime other than MinDate, only a Start action
                // goes ahead; any other action just shows a toast.
                if (VM.Activity.StartDateTime == Constants.MinDate && action.SYTATIAActionType != "Start")
                {
                    await ToastHelper.Info(AppHelper.getCurLngLbl("ActivityNeedsToBeStartedMsg"));
                }
                else
                {

                    //Determine how the action reacts
                    if (action.SYTATIAActionType == "Arrive")
                    {
                        // Arrive collects the lines whose ArrivalDateTime is still MinDate and
                        // hands them to ActionArrivePopup. Nothing is queued or synced on this
                        // page for Arrive.
                        List<SYTATIAActivityLineLogisticsLine> activityLineListNotArrived = VM.ActivityLineLogisticsLineList.Where(x => x.ArrivalDateTime == Constants.MinDate).ToList();

                        if (activityLineListNotArrived.Count > 0)
                        {
                            await Navigation.PushPopupAsync(new ActionArrivePopup(VM, action.SYTATIAActionRecId, activityLineListNotArrived));                            
                        }
                        else
                        {
                            await ToastHelper.Info(AppHelper.getCurLngLbl("AllLinesArrivedMsg"));
                        }
                    }
                    else
                    {
                        UserDialogs.Instance.ShowLoading(AppHelper.getCurLngLbl("LoadingMsg"));

                        // Read before the action runs, so the result message names the stop even
                        // after the data is reloaded.
                        string currentLocationName = VM.CurrentActivityLineLogisticsLine.LocationName;


                        // ElementAtOrDefault returns the same current line, or null when that line
                        // is not in the list and the index is -1.
                        int currentActivityLineLogisticsLineIndex = VM.ActivityLineLogisticsLineList.IndexOf(VM.CurrentActivityLineLogisticsLine);
                        SYTATIAActivityLineLogisticsLine currentActivityLineLogisticsLine = VM.ActivityLineLogisticsLineList.ElementAtOrDefault(currentActivityLineLogisticsLineIndex);
                        // sendAction decides whether the action is queued and synced. Each branch
                        // clears it when the state is already done or the user cancels.
                        bool sendAction = true;

                        if (action.SYTATIAActionType == "Start")
                        {
                            //Alert user if not starting activity on the scheduled/requested start date
                            if (VM.Activity.RequestedStartDateTime.Date > DateTime.Today)
                            {
                                // A requested start date later than today asks for confirmation,
                                // and Cancel leaves sendAction false.
                                sendAction = await DisplayAlert(AppHelper.getCurLngLbl("Alert"), AppHelper.getCurLngLbl("ActivityStartDateMsg"), AppHelper.getCurLngLbl("Ok"), AppHelper.getCurLngLbl("Cancel"));
                            }


                            if (sendAction)
                            {
                                // The start is recorded locally at once: the state becomes InUse,
                                // StartDateTime is set in UTC and the activity is saved to
                                // App.Database before the sync.
                                if (VM.Activity.StartDateTime == Constants.MinDate)
                                {
                                    VM.Activity.State = "InUse";
                                    VM.Activity.StartDateTime = DateTime.UtcNow;
                                    App.Database.Update(VM.Activity);
                                }
                                else
                                {
                                    sendAction = false;
                                    await ToastHelper.Info(AppHelper.getCurLngLbl("ActivityAlreadyStartedMsg"));
                                }
                            }

                        } else if (action.SYTATIAActionType == "End")
                        {

                            // End goes ahead only while EndDateTime is MinDate. It departs and
                            // completes the current line through the view model, marks the
                            // activity Complete, saves it and stops GPS.
                            if (VM.Activity.EndDateTime == Constants.MinDate)
                            {
                                VM.DepartCompleteActivityLineCache(currentActivityLineLogisticsLine);

                                VM.Activity.State = "Complete";
                                App.Database.Update(VM.Activity);

                                //we can stop the gps if they end the activity
                                App.GPS.StopGPS();
                            } else
                            {
                                sendAction = false;
                                await ToastHelper.Info(AppHelper.getCurLngLbl("ActivityAlreadyCompletedMsg"));
                            }

                        }
                        else if (action.SYTATIAActionType == "Depart")
                        {
                            // Depart goes ahead only while the current line's DepartDateTime is
                            // MinDate.
                            if (currentActivityLineLogisticsLine.DepartDateTime == Constants.MinDate)
                            {
                                //This is to disable the depart button when all lines have departed
                                SYTATIAActivityLineLogisticsLine nextActivityLineLogisticsLine = VM.ActivityLineLogisticsLineList.ElementAtOrDefault(currentActivityLineLogisticsLineIndex + 1);

                                // For example, with 3 lines and the current line at index 2, the
                                // lookup at index 3 returns null, so departing the last stop shows
                                // an error instead.
                                if (nextActivityLineLogisticsLine == null)
                                {
                                    UserDialogs.Instance.HideLoading();

                                    await ToastHelper.Error(AppHelper.getCurLngLbl("DepartLastStopErrorMsg"));
                                    // This return skips the local depart, queuing, syncing and the
                                    // reload, while finally still clears actionProcessing.
                                    return;
                                }

                                VM.DepartCompleteActivityLineCache(currentActivityLineLogisticsLine);
                            }
                            else
                            {
                                sendAction = false;
                                await ToastHelper.Info(AppHelper.getCurLngLbl("StopAlreadyDepartedMsg"));
                            }
                        }


                        if (sendAction)
                        {
                            // The queued action carries the action type, the action RecId and the
                            // activity RecId.
                            ActivityActionDTO activityActionDB = new ActivityActionDTO
                            {
                                SYTATIAActionType = action.SYTATIAActionType,
                                ActivityActionRecId = action.SYTATIAActionRecId,
                                ActivityTableRecId = VM.Activity.ActivityRecId
                            };

                            // The action is saved locally first. It is then synced for this
                            // activity, and the result is reported with a message such as "Depart:
                            // " followed by the stop's location name.
                            GenericObjectCacheDB genericObjectDB = activityActionDB.SaveActivityActionDB();
                            UserDialogs.Instance.HideLoading();

                            await ToastHelper.Info(AppHelper.getCurLngLbl("ActionQueuedMsg"));

                            List<GenericObjectCacheDB> responseGenericObjectCacheDBs = await App.AXLEService.SyncCache(DBType.ActivityActionDB, activityActionDB.ActivityTableRecId, false);
                            await UIHelper.HandleGenericObjectResponse(genericObjectDB, responseGenericObjectCacheDBs, action.SYTATIAActionType + ": " + currentLocationName);


                            // GPS starts only after a Start action has been queued and synced.
                            if (action.SYTATIAActionType == "Start")
                            {
                                UserDialogs.Instance.ShowLoading("Starting GPS...");
                                await App.GPS.StartGPS();
                                UserDialogs.Instance.HideLoading();
                            }

                        } else
                        {
                            // No action was sent, so only the loading dialog needs closing.
                            UserDialogs.Instance.HideLoading();
                        }

                        // Auto-arrive follows a Start that was sent now, not one refused because the
                        // activity had already started.
                        if (action.SYTATIAActionType == "Start" && sendAction && VM.CurrentActivityLineLogisticsLine.SYTATIAActivityLineLogisticsLineGrouped[0].SYTATIAAutoArriveOnStart == "Yes" && this.VM.CurrentActivityLineLogisticsLine.SYTATIAActivityLineLogisticsLineGrouped[0].CollectionDataList.Count>0)
                            await this.Navigation.PushAsync(new ActivityCollectionDataPage(this.VM.CurrentActivityLineLogisticsLine.SYTATIAActivityLineLogisticsLineGrouped.ToList(), this.VM));
                        else
                            await this.VM.reloadActivityDataAfterAction();
                    }

                }

            }
            catch (Exception ex)
            {
                // Any failure is passed to ex.Exception(), the loading dialog is closed and an
                // error toast is shown. The finally block still clears the flag.
                ex.Exception();
                UserDialogs.Instance.HideLoading();
                await ToastHelper.Error(AppHelper.getCurLngLbl("ProcessingActivityErrorMsg"));
            }
            finally
            {
                lock (actionLock)
                {
                    // Clearing the flag under the same lock allows the next action tap to run.
                    actionProcessing = false;
                }
            
            }





        }

        /// <summary>
        /// Builds an options sheet for the tapped line. The contact options appear only when a name
        /// and the matching phone, mobile or email are present. Directions, line info, signature
        /// and photo are always offered, and collection data only when the first grouped line has
        /// entries. The chosen text is matched against the labels below; Cancel matches none of
        /// them.
        /// </summary>
        private async void Listview_ItemTapped(object sender, ItemTappedEventArgs e)
        {

            // A null item returns early, before the selection is reset.
            if (e.Item == null) { return; }

            SYTATIAActivityLineLogisticsLine activityLine = e.Item as SYTATIAActivityLineLogisticsLine;

            List<string> activityOptions = new List<string>();


            // Each label is built even when its option is not added, so the comparisons below
            // always have a value to test.
            string txtCallContact = AppHelper.getCurLngLbl("CallContact") + " - " + activityLine.PrimaryContactName;
            if (!string.IsNullOrWhiteSpace(activityLine.PrimaryContactName) && !string.IsNullOrWhiteSpace(activityLine.PrimaryContactPhone))
            {
                activityOptions.Add(txtCallContact);
            }

            string txtTextContact = AppHelper.getCurLngLbl("TextContact") + " - " + activityLine.PrimaryContactName;
            if (!string.IsNullOrWhiteSpace(activityLine.PrimaryContactName) && !string.IsNullOrWhiteSpace(activityLine.PrimaryContactMobile))
            {
                activityOptions.Add(txtTextContact);

            }


            string txtEmailContact = AppHelper.getCurLngLbl("EmailContact") + " - " + activityLine.PrimaryContactName;
            if (!string.IsNullOrWhiteSpace(activityLine.PrimaryContactName) && !string.IsNullOrWhiteSpace(activityLine.PrimaryContactEmail))
            {
                activityOptions.Add(txtEmailContact);
            }



            string txtGetDirections = AppHelper.getCurLngLbl("GetDirections");
            activityOptions.Add(txtGetDirections);

            string txtLineInfo = AppHelper.getCurLngLbl("ViewLineInfo");
            activityOptions.Add(txtLineInfo);

            string txtCaptureSignature = AppHelper.getCurLngLbl("CaptureSignature");
            activityOptions.Add(txtCaptureSignature);

            string txtTakePhoto = AppHelper.getCurLngLbl("TakePhoto");
            activityOptions.Add(txtTakePhoto);

            string txtCollectionData = AppHelper.getCurLngLbl("CollectionData");
            // The Count check keeps the [0] lookup from running on an empty group list.
            if (activityLine.SYTATIAActivityLineLogisticsLineGrouped.Count>0 && activityLine.SYTATIAActivityLineLogisticsLineGrouped[0].CollectionDataList.Count > 0)
            {
                activityOptions.Add(txtCollectionData);
            }

            string activityOption = await DisplayActionSheet(AppHelper.getCurLngLbl("ActivityOptions"), "Cancel", null, activityOptions.ToArray());




            if (activityOption == txtLineInfo)
            {                
                await Navigation.PushModalAsync(new AXLENavigationPage(new LogisticsLineDataPage(VM.Activity, activityLine)));
            }
            else if (activityOption == txtCaptureSignature)
            {
                await Navigation.PushModalAsync(new AXLENavigationPage(new SignaturePage(VM.Activity, activityLine)));
            }            
            else if (activityOption == txtTakePhoto)
            {
                // Passes the line's grouped lines, so CaptureImageAndNote picks the target line by
                // its order ID rules.
                await CaptureImageAndNote(activityLine.SYTATIAActivityLineLogisticsLineGrouped);
            }
            else if (activityOption == txtCallContact)
            {
                var phoneDialer = CrossMessaging.Current.PhoneDialer;
                // The device's calling capability is checked before the phone number is checked
                // again.
                if (phoneDialer.CanMakePhoneCall)
                {
                    if (String.IsNullOrWhiteSpace(activityLine.PrimaryContactPhone))
                    {
                        await ToastHelper.Error(AppHelper.getCurLngLbl("ContactPhoneErrorMsg"), 2);
                    }
                    else
                    {
                        phoneDialer.MakePhoneCall(activityLine.PrimaryContactPhone);
                    }
                }
                else
                {
                    await ToastHelper.Info(AppHelper.getCurLngLbl("PhoneSupportErrorMsg"), 2);
                }
            }
            else if (activityOption == txtTextContact)
            {
                var smsMessenger = CrossMessaging.Current.SmsMessenger;
                if (smsMessenger.CanSendSms)
                {
                    if (String.IsNullOrWhiteSpace(activityLine.PrimaryContactMobile))
                    {
                        await ToastHelper.Error(AppHelper.getCurLngLbl("ContactMobilePhoneErrorMsg"), 2);
                    }
                    else
                    {
                        // Opens the SMS composer for the mobile number with no message text.
                        smsMessenger.SendSms(activityLine.PrimaryContactMobile, null);
                    }
                }
                else
                {
                    await ToastHelper.Info(AppHelper.getCurLngLbl("TextSupportErrorMsg"), 2);
                }
            }
            else if (activityOption == txtEmailContact)
            {
                var emailMessenger = CrossMessaging.Current.EmailMessenger;
                if (emailMessenger.CanSendEmail)
                {
                    if (String.IsNullOrWhiteSpace(activityLine.PrimaryContactEmail))
                    {
                        await ToastHelper.Error(AppHelper.getCurLngLbl("ContactEmailErrorMsg"), 2);
                    }
                    else
                    {
                        // Opens an email to the contact with no subject and no body.
                        emailMessenger.SendEmail(activityLine.PrimaryContactEmail, null, null);
                    }
                }
                else
                {
                    await ToastHelper.Info(AppHelper.getCurLngLbl("EmailSupportErrorMsg"), 2);
                }
            }
            else if (activityOption == txtGetDirections)
            {

                // Opens the address in each platform's maps app. Any other platform does nothing.
                // UrlEncode writes spaces as '+', while EscapeDataString writes them as %20.
                switch (Device.RuntimePlatform)
                {
                    case Device.iOS:
                        await Launcher.OpenAsync(new Uri("http://maps.apple.com/?q=" + WebUtility.UrlEncode(activityLine.AddressFull)));
                        break;
                    case Device.Android:
                        await Launcher.OpenAsync(new Uri("geo:0,0?q=" + WebUtility.UrlEncode(activityLine.AddressFull)));
                        break;
                    case Device.UWP:
                        await Launcher.OpenAsync(new Uri("bingmaps:?where=" + Uri.EscapeDataString(activityLine.AddressFull)));
                        break;
                }
            }
            else if (activityOption == txtCollectionData)
            {
                // This call passes only the grouped lines, unlike the auto-arrive path in
                // ActionClicked, which also passes the view model.
                await this.Navigation.PushAsync(new ActivityCollectionDataPage(activityLine.SYTATIAActivityLineLogisticsLineGrouped.ToList()));
            }

        //Deselect Item
        ((ListView)sender).SelectedItem = null;
        }


        #endregion
    }
}
