using System;
using System.Collections.Generic;
using CalroRa.Models.Tables;
using Newtonsoft.Json;

namespace CalroRa.Models.DTOs
{
    /// <summary>
    /// Request and reply of the older label call: the request names LanguageId, the reply carries
    /// MobileLabels, a JSON object of label id to text (the same object the label script holds).
    /// </summary>
    public class LoadMobileLabelsDTO : ExternalDeviceBaseDTO
    {
        public String LanguageId { get; set; }
        public String MobileLabels { get; set; }

        [JsonIgnore]
        public Dictionary<string, string> MobileLabelsDict { get; set; } = new Dictionary<string, string>();

        /// <summary>
        /// Fills MobileLabelsDict from MobileLabels. Keys are cut to the text after their last
        /// underscore, as the label script's keys are, so "Prefix_Save" becomes "Save".
        /// </summary>
        public void convertMobileLabelsToDictionary()
        {
            MobileLabelsDict = new Dictionary<string, string>();
            if (string.IsNullOrWhiteSpace(MobileLabels))
                return;

            foreach (var label in JsonConvert.DeserializeObject<Dictionary<string, string>>(MobileLabels))
            {
                MobileLabelsDict[label.Key.Substring(label.Key.LastIndexOf('_') + 1)] = label.Value;
            }
        }

        /// <summary>
        /// Stores MobileLabelsDict as the cached label JSON of the settings row (created on first
        /// run), which the offline label paths read.
        /// </summary>
        public void saveMobileLabels()
        {
            var activeSettings = AppSettings.GetAppSettings() ?? new AppSettings();
            activeSettings.LabelJSON = JsonConvert.SerializeObject(MobileLabelsDict);
            App.Database.InsertOrReplace(activeSettings);
        }
    }
}
