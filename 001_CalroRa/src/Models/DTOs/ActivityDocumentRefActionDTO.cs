/*
 * Describes a document or image attached to an activity action, along with the referenced table
 * and record, and caches it locally as JSON.
 */
using System;
using CalroRa.Models.Tables;
using Newtonsoft.Json;
using CalroRa.Enums;
using static CalroRa.Enums.Enum;

namespace CalroRa.Models.DTOs
{
    public class ActivityDocumentRefActionDTO
    {
        public byte[] Image { get; set; }
        public String DocumentType { get; set; }
        public long ActivityActionRecId { get; set; }
        public int RefTableId { get; set; }
        public long RefRecId { get; set; }
        public long ActivityTableRecId { get; set; }
        public String Note { get; set; }

        /// <summary>
        /// Json.NET writes the Image bytes as a base64 string, so an image makes the cached text
        /// about a third larger than its byte size.
        /// </summary>
        public GenericObjectCacheDB SaveActivityDocumentRefActionDB()
        {
            return GenericObjectCacheDB.SaveGenericObjectDB(JsonConvert.SerializeObject(this),
                DBType.ActivityDocumentRefActionDB,
                ActivityTableRecId);
        }
    }
}
