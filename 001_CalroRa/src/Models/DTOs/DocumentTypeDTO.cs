/*
 * Holds one document type's settings as text fields, such as its ID, name, file place, removal
 * option and action class.
 */
using System;
using CalroRa.Models.DB;
using CalroRa.Utils;
using CalroRa.Services;

namespace CalroRa.Models.DTOs
{
    public class DocumentTypeDTO
    {
        public String Odataetag { get; set; }
        public String DataAreaId { get; set; }
        public String ID { get; set; }
        public String FileRemovalConfirmation { get; set; }
        public String DocuStructureType { get; set; }
        public String FilePlace { get; set; }
        public String TypeGroup { get; set; }
        public String Name { get; set; }
        public String ActionClassName { get; set; }
        public String Site { get; set; }
        public String Host { get; set; }
        public String RemoveOption { get; set; }
        /// <summary>
        /// Typed as object, so its contents take whatever shape deserialization produces.
        /// </summary>
        public Object Parameters { get; set; }
    }
}
