/*
 * Holds the state of one inspection across its type-picking and code-answering pages.
 * gatherInspectionData is the step between them: when needed it resolves a typed plate to its
 * handling unit record. It then replaces codes with the picked type's codes in sequence order,
 * each carrying its inspection code and options fetched from App.AXLEService. ActiveCode raises a
 * change notice on each new value; codes, InspectionTypeId and the lists are plain properties, so
 * a view sees their new values only when it reads them again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CalroRa.Helpers;
using CalroRa.Models.DTOs;
using CalroRa.Models.Tables;
using MvvmHelpers;
using Xamarin.Forms;

namespace CalroRa.ViewModels
{
    /// <summary>
    /// An inspection of an activity or a handling unit: first the type is picked, then each code of
    /// that type is answered in sequence. One instance serves both pages.
    /// </summary>
    public class InspectionViewModel : BaseViewModel
    {
        public SYTATIAActivity Activity { get; set; }
        public HandlingUnitDTO HandlingUnit { get; set; }
        public List<SYTATIAInspectionType> InspectionTypeOptions { get; set; }

        public string InspectionTypeId { get; set; }
        /// <summary>
        /// The codes of InspectionTypeId in sequence, each with its code details and options.
        /// </summary>
        public List<SYTATIAInspectionTypeCode> codes { get; set; }

        SYTATIAInspectionTypeCode activeCode;
        public SYTATIAInspectionTypeCode ActiveCode { get { return activeCode; } set { SetProperty(ref activeCode, value, "ActiveCode"); } }

        bool handlingUnitEntryEnabled;
        public bool HandlingUnitEntryEnabled { get { return handlingUnitEntryEnabled; } set { SetProperty(ref handlingUnitEntryEnabled, value, "HandlingUnitEntryEnabled"); } }
        Color textColor;
        public Color TextColor { get { return textColor; } set { SetProperty(ref textColor, value, "TextColor"); } }
        Color buttonColor;
        public Color ButtonColor { get { return buttonColor; } set { SetProperty(ref buttonColor, value, "ButtonColor"); } }

        string inspectionTypeTitle;
        public string InspectionTypeTitle { get { return inspectionTypeTitle; } set { SetProperty(ref inspectionTypeTitle, value, "InspectionTypeTitle"); } }
        string enterLPNLbl;
        public string EnterLPNLbl { get { return enterLPNLbl; } set { SetProperty(ref enterLPNLbl, value, "EnterLPNLbl"); } }
        string cancelLbl;
        public string CancelLbl { get { return cancelLbl; } set { SetProperty(ref cancelLbl, value, "CancelLbl"); } }
        string optionItemLbl;
        public string OptionItemLbl { get { return optionItemLbl; } set { SetProperty(ref optionItemLbl, value, "OptionItemLbl"); } }
        string commentLbl;
        public string CommentLbl { get { return commentLbl; } set { SetProperty(ref commentLbl, value, "CommentLbl"); } }
        string nextLbl;
        public string NextLbl { get { return nextLbl; } set { SetProperty(ref nextLbl, value, "NextLbl"); } }
        string finishLbl;
        public string FinishLbl { get { return finishLbl; } set { SetProperty(ref finishLbl, value, "FinishLbl"); } }

        /// <summary>
        /// Starts with empty lists so views bound before any load never see null.
        /// </summary>
        public InspectionViewModel()
        {
            InspectionTypeOptions = new List<SYTATIAInspectionType>();
            codes = new List<SYTATIAInspectionTypeCode>();
            setLabels();
        }

        /// <summary>
        /// Loads the codes of the picked type. Returns an empty text when they are ready, else the
        /// error message to show. A typed or scanned plate is first found among the activity's
        /// handling units, which gives the unit's record id.
        /// </summary>
        public async Task<string> gatherInspectionData(string inspectionTypeId)
        {
            try
            {
                // The lookup runs only when a plate is set but its record id is still 0, and
                // Activity must then be set, since its record id selects the units. A unit that
                // already has an id skips the call.
                if (!string.IsNullOrEmpty(HandlingUnit?.LicensePlateId) && HandlingUnit.HandlingUnitRecId == 0)
                {
                    // Plates are matched ignoring case and the first match wins, so ABC1 finds a
                    // unit stored as abc1.
                    var unit = (await App.AXLEService.GetSYTATIAActivityHandlingUnits(Activity.ActivityRecId)).FirstOrDefault(x => string.Equals(x.LicensePlateId, HandlingUnit.LicensePlateId, StringComparison.OrdinalIgnoreCase));
                    // Returning here leaves InspectionTypeId and codes as they were.
                    if (unit == null)
                    {
                        return AppHelper.getCurLngLbl("HULPNotFoundErrorMsg");
                    }
                    // Storing the id makes a repeat call with another type skip the lookup.
                    HandlingUnit.HandlingUnitRecId = unit.HandlingUnitRecId;
                }
                InspectionTypeId = inspectionTypeId;
                // The picked type id doubles as the page title.
                Title = inspectionTypeId;

                var typeCodes = await App.AXLEService.GetInspectionTypeCodes(inspectionTypeId);
                // OrderBy is stable, so codes with equal sequence keep the service's order;
                // sequences 3, 1, 2 become 1, 2, 3.
                codes = typeCodes.OrderBy(x => x.SYTATIASequence).ToList();

                // The two service calls per code run one after another, so load time grows with
                // the code count.
                foreach (SYTATIAInspectionTypeCode code in codes)
                {
                    code.InspectionCode = (await App.AXLEService.GetInspectionCodes(code.SYTATIAInspectionCode)).FirstOrDefault();
                    // The inspection page reads the code details and options of every code.
                    if (code.InspectionCode == null)
                    {
                        // codes already holds the new list here: earlier codes have their details
                        // and options, while this one and later ones do not.
                        return AppHelper.getCurLngLbl("InspectionCodeNotFound") + ": " + code.SYTATIAInspectionCode;
                    }
                    code.InspectionCode.Options = await App.AXLEService.GetInspectionCodeOptions(code.SYTATIAInspectionCode);
                }
                // Empty text tells the caller every code is complete.
                return "";
            }
            catch (Exception ex)
            {
                LogHelper.Exception(ex, false);
                // A thrown call may leave InspectionTypeId, Title and codes already updated.
                return LogHelper.GetExceptionMessage(ex.Message);
            }
        }

        public void setLabels()
        {
            this.InspectionTypeTitle = AppHelper.getCurLngLbl("Inspection");
            this.EnterLPNLbl = AppHelper.getCurLngLbl("EnterLPN");
            this.CancelLbl = AppHelper.getCurLngLbl("Cancel");
            this.OptionItemLbl = AppHelper.getCurLngLbl("OptionItem");
            this.CommentLbl = AppHelper.getCurLngLbl("Comment");
            this.NextLbl = AppHelper.getCurLngLbl("Next");
            this.FinishLbl = AppHelper.getCurLngLbl("Finish");
        }
    }
}
