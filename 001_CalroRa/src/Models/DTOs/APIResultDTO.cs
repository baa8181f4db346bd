/*
 * Success is derived: it is true whenever ErrorMsg is null, empty or whitespace.
 */
using System;

namespace CalroRa.Models.DTOs
{
    public class APIResultDTO
    {
        public bool Success
        {
            get { return String.IsNullOrWhiteSpace(ErrorMsg); }
        }

        public string ErrorMsg { get; set; }
    }
}
