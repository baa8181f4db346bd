/*
 * Models one data-collection field that a user edits. The value lives in whichever of four typed
 * properties SYTATIACollectionDataType selects. SetOrigDataValue snapshots all four, so
 * DataChanged can detect edits and ResetDataValue can undo them. Validate checks the value against
 * the required flag and writes ErrorMsg.
 */
using System;

namespace CalroRa.Models.DTOs
{
    /// <summary>
    /// One collected data field; only the value property matching SYTATIACollectionDataType is checked
    /// when validating.
    /// </summary>
    public class SYTATIAActivityCollectionDTO
    {
        /// <summary>
        /// Snapshot taken by SetOrigDataValue; until then these hold the null, 0 and 0 defaults.
        /// </summary>
        String origBoolean;
        int origInt;
        decimal origReal;
        String origString;

        public String Description { get; set; }
        public String SYTATIAActivityCollectionDataTypeId { get; set; }
        public String SYTATIAActivityCollectionDataValueBoolean { get; set; }
        public int SYTATIAActivityCollectionDataValueInt { get; set; }
        public decimal SYTATIAActivityCollectionDataValueReal { get; set; }
        public String SYTATIAActivityCollectionDataValueString { get; set; }
        public String SYTATIACollectionDataType { get; set; }
        public String SYTATIARequired { get; set; }

        /// <summary>
        /// Boolean view of the text value. Reading gives true only for "Yes"; writing stores "Yes"
        /// or "No", so a null original becomes "No" on the first write.
        /// </summary>
        public bool DataValueBoolean
        {
            get { return SYTATIAActivityCollectionDataValueBoolean == "Yes"; }
            set
            {
                if (value == true)
                {
                    SYTATIAActivityCollectionDataValueBoolean = "Yes";
                }
                else
                {
                    SYTATIAActivityCollectionDataValueBoolean = "No";
                }
            }
        }

        public String ErrorMsg { get; set; }

        /// <summary>
        /// Call after the values are loaded and before editing; DataChanged and ResetDataValue
        /// compare against, or restore, whatever this last captured.
        /// </summary>
        public void SetOrigDataValue()
        {
            origBoolean = SYTATIAActivityCollectionDataValueBoolean;
            origInt = SYTATIAActivityCollectionDataValueInt;
            origReal = SYTATIAActivityCollectionDataValueReal;
            origString = SYTATIAActivityCollectionDataValueString;
        }

        public void ResetDataValue()
        {
            SYTATIAActivityCollectionDataValueBoolean = origBoolean;
            SYTATIAActivityCollectionDataValueInt = origInt;
            SYTATIAActivityCollectionDataValueReal = origReal;
            SYTATIAActivityCollectionDataValueString = origString;
        }

        /// <summary>
        /// Checks all four values, not just the active type. Example: the original boolean text is
        /// null and the user sets DataValueBoolean to false. The stored text becomes "No", so this
        /// returns true, though DataValueBoolean read false both before and after.
        /// </summary>
        public bool DataChanged()
        {
            return SYTATIAActivityCollectionDataValueBoolean != origBoolean ||
                SYTATIAActivityCollectionDataValueInt != origInt ||
                SYTATIAActivityCollectionDataValueReal != origReal ||
                SYTATIAActivityCollectionDataValueString != origString;
        }

        /// <summary>
        /// A null or unrecognised data type skips checking and counts as valid. On failure ErrorMsg
        /// becomes the type id plus " is required.", e.g. "Temp is required."; on success it is
        /// cleared to an empty string.
        /// </summary>
        public bool Validate()
        {
            var isValid = true;
            if (this.SYTATIACollectionDataType == "String")
            {
                isValid = ValidateDataValueString();
            }
            else if (this.SYTATIACollectionDataType == "Real")
            {
                isValid = ValidateDataValueReal();
            }
            else if (this.SYTATIACollectionDataType == "Integer")
            {
                isValid = ValidateDataValueInt();
            }
            else if (this.SYTATIACollectionDataType == "Boolean")
            {
                isValid = ValidateDataValueBool();
            }

            if (isValid)
            {
                ErrorMsg = "";
            }
            else
            {
                ErrorMsg = this.SYTATIAActivityCollectionDataTypeId + " is required.";
            }

            return isValid;
        }

        private bool ValidateDataValueString()
        {
            // Optional only when SYTATIARequired is exactly "No"; any other value, null included,
            // means required.
            return (this.SYTATIARequired == "No") || (!String.IsNullOrWhiteSpace(this.SYTATIAActivityCollectionDataValueString));
        }

        /// <summary>
        /// A required real value of zero fails, so 0 cannot be submitted as a required real entry.
        /// </summary>
        private bool ValidateDataValueReal()
        {
            return (this.SYTATIARequired == "No") || (this.SYTATIAActivityCollectionDataValueReal != decimal.Zero);
        }
        private bool ValidateDataValueInt()
        {
            // The same rule applies to integers: a required 0 is treated as missing.
            return (this.SYTATIARequired == "No") || (this.SYTATIAActivityCollectionDataValueInt != 0);
        }
        private bool ValidateDataValueBool()
        {
            // A required boolean passes only when it is "Yes", so an unchecked required box fails.
            return (this.SYTATIARequired == "No") || (this.SYTATIAActivityCollectionDataValueBoolean == "Yes");
        }
    }
}
