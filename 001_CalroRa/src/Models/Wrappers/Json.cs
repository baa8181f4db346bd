/*
 * Wrapper classes that give Newtonsoft.Json a root object for payloads: each maps one named JSON
 * array to a list of DTOs, and DataEntityJson<T> reads any list under a "Value" key.
 */
using CalroRa.Models.DTOs;

using Newtonsoft.Json;

using System.Collections.Generic;

namespace CalroRa.Models.Wrappers
{
    public class ChildHandlingUnitsJson
    {
        /// <summary>
        /// Fixes the JSON key as "ChildHandlingUnits" on serialization despite the lowercase
        /// property name.
        /// </summary>
        [JsonProperty(PropertyName = "ChildHandlingUnits")]
        public List<HandlingUnitDTO> childHandlingUnits { get; set; }
    }

    public class DataEntityJson<T> where T : class
    {
        public List<T> Value { get; set; }
    }

    public class SYTATIAActivityCollectionJson
    {
        [JsonProperty(PropertyName = "CollectionData")]
        public List<SYTATIAActivityCollectionDTO> CollectionData { get; set; }
    }

    public class PairedActivityJson
    {
        [JsonProperty(PropertyName = "PairedActivities")]
        public List<ActivityDTO> pairedActivities { get; set; }
    }

    public class SiblingHandlingUnitsJson
    {
        [JsonProperty(PropertyName = "SiblingHandlingUnits")]
        public List<HandlingUnitDTO> siblingHandlingUnits { get; set; }
    }
}
