/*
 * Holds the name, license and authors text of one attribution entry.
 */
using System;

namespace CalroRa.Models.DTOs
{
    public class AttributionDTO
    {
        public String Name { get; set; }
        public String License { get; set; }
        public String Authors { get; set; }
    }
}
