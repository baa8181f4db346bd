/*
 * Walks the user through an inspection one code at a time, then saves and syncs the collected
 * answers. The constructor builds an InspectionDTO from the view model and shows the first code.
 * Each Next press validates the current answer and appends a detail row. It then either shows the
 * next code or, once no codes remain, saves locally, syncs the cache and closes the page.
 * codesRemaining and the enumerator advance together, so the details list gets one entry per
 * answered code.
 */
using CalroRa.Helpers;
using CalroRa.Models;
using CalroRa.Models.DTOs;
using CalroRa.Models.Tables;
using CalroRa.ViewModels;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalroRa.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InspectionPage : ContentPage
    {
        /// <summary>
        /// Counts codes not yet shown; decremented each time the enumerator yields a code, so it
        /// reaches zero while the last code is on screen.
        /// </summary>
        private int codesRemaining;
        private IEnumerator<SYTATIAInspectionTypeCode> codeEnumerator;
        InspectionDTO inspection;

        InspectionViewModel VM { get; }

        public InspectionPage(InspectionViewModel inspectionViewModel)
        {
            InitializeComponent();

            BindingContext = VM = inspectionViewModel;

            codesRemaining = VM.codes.Count;
            codeEnumerator = VM.codes.GetEnumerator();
            inspection = new InspectionDTO()
            {
                InspectionTypeId = VM.InspectionTypeId,
                WorkerRefRecId = Settings.ActiveWorkerId,
                SubmittedDateTime = $"/Date({DateTimeOffset.Now.ToUnixTimeMilliseconds()})/",
                HandlingUnitRefRecId = VM.HandlingUnit.HandlingUnitRecId,
                ActivityTableRefRecId = VM.Activity.ActivityRecId,
                InspectionDetails = new List<SYTATIAInspectionDetailsDTO>()
            };
            // Shows the first code; with an empty code list ActiveCode stays null and the button
            // gets the finish label straight away.
            setupNextCode();

        }

        void setupNextCode()
        {
            // Cleared first so that an exhausted enumerator leaves ActiveCode null, which
            // NextClicked treats as nothing to answer.
            VM.ActiveCode = null;

            if (codeEnumerator.MoveNext())
            {
                VM.ActiveCode = codeEnumerator.Current;
                OptionPicker.Items.Clear();
                CommentEntry.Text = null;

                if (VM.ActiveCode.InspectionCode.SYTATIAInspectionCodeCategory == "Options")
                {
                    OptionPicker.IsVisible = true;
                    foreach (SYTATIAInspectionCodeOptions option in VM.ActiveCode.InspectionCode.Options)
                    {
                        OptionPicker.Items.Add(option.SYTATIAInspectionCodeOptionValue);
                    }
                }
                else
                {
                    OptionPicker.IsVisible = false;
                }
                codesRemaining--;
            }

            // Checked after the decrement, so with three codes the count goes 2, 1, 0 and the
            // finish label appears when the third code is shown.
            if (codesRemaining <= 0)
            {
                NextButton.Text = VM.FinishLbl;
            }
        }

        async void NextClicked(object sender, System.EventArgs e)
        {
            // Reached only when there were no codes at all, because answering the last code takes
            // the save branch instead of setupNextCode.
            if (VM.ActiveCode == null)
            {
                await Navigation.PopAsync();
                return;
            }

            if (VM.ActiveCode.InspectionCode.SYTATIAInspectionCodeCategory == "Options" && OptionPicker.SelectedIndex == -1)
            {
                await ToastHelper.Error(AppHelper.getCurLngLbl("SelectOption"), Enums.ToastLength.Medium);
                return;
            }
            else if (VM.ActiveCode.SYTATIACommentRequired == "Yes" && string.IsNullOrEmpty(CommentEntry.Text))
            {
                await ToastHelper.Error(AppHelper.getCurLngLbl("CommentRequired"), Enums.ToastLength.Medium);
                return;
            }

            var inspectionDetails = new SYTATIAInspectionDetailsDTO()
            {
                SYTATIAInspectionCode = VM.ActiveCode.SYTATIAInspectionCode,
                SYTATIAComment = CommentEntry.Text,
                SYTATIAInspectionCodeOptionValue = (string)OptionPicker.SelectedItem,
            };

            inspection.InspectionDetails.Add(inspectionDetails);

            // Zero here means the code just answered was the last one.
            if (codesRemaining > 0)
            {
                setupNextCode();
            }
            else
            {
                // The local save result is later passed with the synced list to
                // HandleGenericObjectResponse, after the page is popped.
                GenericObjectCacheDB genericObjectDB = inspection.SaveInspectionDB();
                await ToastHelper.Info(AppHelper.getCurLngLbl("ActionQueuedMsg"), Enums.ToastLength.Medium);
                // Try to refresh the cache, close the page, and give the user feedback
                List<GenericObjectCacheDB> genericObjectDBs = await App.AXLEService.SyncCache(Enums.Enum.DBType.InspectionDB, inspection.ActivityTableRefRecId);

                await Navigation.PopAsync();
                await UIHelper.HandleGenericObjectResponse(genericObjectDB, genericObjectDBs, AppHelper.getCurLngLbl("InspectionLogCreated"));
            }
        }
    }
}
