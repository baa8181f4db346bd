/*
 * Lets the user attach a photo with a note, or add a tag, to the handling unit held by the
 * injected view model, and reloads its applied tags each time the page shows. The camera button
 * captures an image, asks for a note, caches the document action locally, then syncs it and
 * reports the outcome. The options button opens a quick-navigation popup whose single entry builds
 * an action sheet from server tag data and posts the chosen tag as a serialized add-tag
 * transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CalroRa.Controls;
using CalroRa.Enums;
using CalroRa.Helpers;
using static CalroRa.Helpers.VMHelper;
using CalroRa.Models;
using CalroRa.Models.DTOs;
using CalroRa.Models.Tables;
using CalroRa.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Extensions;
using Newtonsoft.Json;
using Xamarin.Essentials;

using Enum = CalroRa.Enums.Enum;

namespace CalroRa.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TagStackPage : ContentPage
    {
        /// <summary>
        /// Starts as a fresh instance so VM is not null before the constructor swaps in the
        /// injected view model.
        /// </summary>
        TagStackViewModel _vm = new TagStackViewModel();

        private TagStackViewModel VM => _vm;

        public TagStackPage(TagStackViewModel tagStackViewModel)
        {
            InitializeComponent();


            ToolbarItem cameraBtn = ToolBarHelper.GenerateToolbarButton(AppHelper.getCurLngLbl("Camera"), new Command(async () => await CaptureImageAndNote()), ToolBarHelper.ToolbarSide.right, true);
            ToolbarItems.Add(cameraBtn);

            ToolbarItem optionsBtn = ToolBarHelper.GenerateToolbarButton(AppHelper.getCurLngLbl("Options"), new Command(async () =>
            {
                await Navigation.PushPopupAsync(new QuickNavigationPopup(buildQuickNavOptions(), false));
            }), ToolBarHelper.ToolbarSide.right, true);
            ToolbarItems.Add(optionsBtn);

            // Set after the toolbar is built; _vm and BindingContext end up as the same instance,
            // so code using VM acts on what the XAML binds to.
            BindingContext = _vm = tagStackViewModel;
        }

        /// <summary>
        /// Runs on every appearance, including a return from the popup or camera, so the
        /// applied-tag list is reloaded each time.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();

            //Refresh data
            await VM.ExecuteLoadAppliedTagsCommand();
        }

        async Task CaptureImageAndNote()
        {

            //Get image
            byte[] photo = await CameraHelper.GetPhoto();

            // A null photo ends the method silently: no note prompt, no save, no sync.
            if (photo != null)
            {
                //Get Note
                string note = await InputDialog.AskForString(AppHelper.getCurLngLbl("InclNoteMsg"), AppHelper.getCurLngLbl("Note"), null, Enum.InputKeyboardType.Auto);

                //Get Doc Ref Type
                SYTATIAParameter sytatiaParameter = await App.AXLEService.GetSYTATIAParameter();

                ActivityDocumentRefActionDTO activityDocumentRefActionDB = new ActivityDocumentRefActionDTO()
                {
                    ActivityTableRecId = VM.HandlingUnit.ActivityRecId,
                    RefTableId = VM.HandlingUnit.HandlingUnitTableId,
                    RefRecId = VM.HandlingUnit.HandlingUnitRecId,
                    Image = photo,
                    Note = note,
                    DocumentType = sytatiaParameter.SYTATIADocuTypeImage
                };

                //Save locally
                GenericObjectCacheDB gobjDB = activityDocumentRefActionDB.SaveActivityDocumentRefActionDB();

                // Shown once the action is cached locally, before the sync result is known.
                await Helpers.ToastHelper.Info(AppHelper.getCurLngLbl("ActionQueuedMsg"), 2);

                //Sync
                List<GenericObjectCacheDB> gobjDBlst = await App.AXLEService.SyncCache(Enum.DBType.ActivityDocumentRefActionDB, activityDocumentRefActionDB.ActivityTableRecId, false);

                // Passes the cached entry together with the sync result so success or failure of
                // this upload can be reported.
                await UIHelper.HandleGenericObjectResponse(gobjDB, gobjDBlst, AppHelper.getCurLngLbl("ImgUploaded"));
            }
        }

        #region Quick Nav Methods
        /// <summary>
        /// Maps each button to the action it triggers; the popup receives this dictionary and
        /// currently gets one entry.
        /// </summary>
        protected Dictionary<Button, Action> buildQuickNavOptions()
        {
            Dictionary<Button, Action> opts = new Dictionary<Button, Action>();

            Button addTag = new Button
            {
                Text = AppHelper.getCurLngLbl("AddTag"),
                BackgroundColor = Color.Transparent
            };
            // Wrapping an async lambda in Action makes it fire-and-forget, so nothing awaits
            // buildTagActionSheet or sees its exceptions.
            Action addTagTask = new Action(async () => await buildTagActionSheet());
            opts.Add(addTag, addTagTask);

            return opts;
        }

        public async Task buildTagActionSheet()
        {
            List<string> addTagOptions = new List<string>();

            List <SYTATIATagDTO> tagData = await App.AXLEService.GetTagData();

            foreach (SYTATIATagDTO tag in tagData)
            {
                // Sheet options are tag ids in the order the service returned them.
                addTagOptions.Add(tag.SYTATIATagId);
            }

            string selectedAction = await DisplayActionSheet(AppHelper.getCurLngLbl("AddTagSel"), "Cancel", null, addTagOptions.ToArray());

            // A dismissed sheet can yield null, and choosing Cancel yields that text, so both skip
            // the note prompt and transaction.
            if (!string.IsNullOrEmpty(selectedAction) && selectedAction != "Cancel")
            {
                string note = await InputDialog.AskForString(AppHelper.getCurLngLbl("InclTagNoteMsg"), AppHelper.getCurLngLbl("Note"), null, Enum.InputKeyboardType.Auto);

                // The picked text is matched back by SYTATIATagId, so two tags sharing one id resolve
                // to the first match.
                SYTATIATagDTO selTag = tagData.Find(x => x.SYTATIATagId == selectedAction);

                ExecuteActionDTO executeActionDB = new ExecuteActionDTO();

                string version = AppInfo.VersionString;
                string[] versions = version.Split(new char[] { '.' });
                // AppInfo.VersionString must have at least three dot-separated integer parts,
                // otherwise indexing or conversion throws here, before the loading dialog appears.
                executeActionDB.SYTATIAMajorVersion = Convert.ToInt32(versions[0]);
                executeActionDB.SYTATIAMinorVersion = Convert.ToInt32(versions[1]);
                executeActionDB.SYTATIABuildVersion = Convert.ToInt32(versions[2]);
                // Joins every digit of the version, so parts 1, 4 and 10 give 1410.
                executeActionDB.SYTATIAVersion = Convert.ToInt32(version.Replace(".", ""));
                executeActionDB.SYTATIATag = selTag.TagRecId;
                executeActionDB.Notes = note;
                executeActionDB.RefRecId = VM.HandlingUnit.HandlingUnitRecId;
                // Marks the tag as coming from a handling unit, matching RefRecId above.
                executeActionDB.SYTATIATagOrigin = "HandlingUnit";
                executeActionDB.SYTATIAActivityTableRefRecId = VM.HandlingUnit.ActivityRecId;
                executeActionDB.HcmWorkerRecId = Settings.ActiveWorkerId;
                // Timestamp is sent as "/Date(ms)/" in Unix milliseconds, e.g.
                // "/Date(1700000000000)/", built from local DateTime.Now.
                executeActionDB.SYTATIAActionSubmittedDateTime = string.Format("/Date({0})/", new DateTimeOffset(DateTime.Now).ToUnixTimeMilliseconds());
                executeActionDB.Process = true;

                // Blocks the screen while the transaction runs; both branches below hide it.
                Acr.UserDialogs.UserDialogs.Instance.ShowLoading(AppHelper.getCurLngLbl("AddingTagMsg"));

                //Execute action
                try
                {
                    // The DTO is sent as JSON text, and the reply is read back into the same DTO
                    // type.
                    ExecuteActionDTO resCommon = await App.AXLEService.ExecuteInboundTransactionAddTag(JsonConvert.SerializeObject(executeActionDB));

                    // Loading is hidden after the call returns, or by the catch if
                    // ExecuteInboundTransactionAddTag throws.
                    Acr.UserDialogs.UserDialogs.Instance.HideLoading();

                    // Server errors come back as the string "Yes" in SYTATIAHasError rather than as an
                    // exception.
                    if (resCommon.SYTATIAHasError == "Yes")
                    {
                        // Shows the server's own message for two seconds.
                        await ToastHelper.Error(resCommon.SYTATIAMessage, 2);
                    }
                    else
                    {
                        await ToastHelper.Success(AppHelper.getCurLngLbl("TagAddedSuccessMsg"), 2);
                    }
                }
                catch (Exception ex)
                {
                    // The exception is only logged; the user sees the loading dialog close with no
                    // error toast.
                    LogHelper.Exception(ex);
                    Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                }

            }
        }
        #endregion
    }
}
