/*
 * Holds a user's email, user and facility record ids and language, plus the inherited status
 * fields.
 */
using System;
using Xamarin.Forms;

namespace CalroRa.Models.DTOs
{
    public class GetWorkerByUserDTO : ExternalDeviceBaseDTO
    {
        public String Email { get; set; }
        public long User { get; set; }
        public long UserFacility { get; set; }
        public String UserLanguage { get; set; }
    }
}
