/*
 * Base for the exchange objects, carrying an error flag, a message, version numbers and
 * next-activity values.
 */
using System;

namespace CalroRa.Models.DTOs
{
    public class ExternalDeviceBaseDTO
    {
        public string SYTATIAHasError { get; set; }
        public String SYTATIAMessage { get; set; }
        public int SYTATIAVersion { get; set; }
        public int SYTATIAMajorVersion { get; set; }
        public int SYTATIAMinorVersion { get; set; }
        public int SYTATIABuildVersion { get; set; }
        public String HandlingUnitNextActivityId { get; set; }
        public int HandlingUnitNextSequence { get; set; }
        public bool ProcessIPQSuccessful { get; set; }

        /// <summary>
        /// Only the exact text "Yes" counts; "yes", "true" or null all give false.
        /// </summary>
        public bool HasError { get { return SYTATIAHasError == "Yes"; } }
    }
}
