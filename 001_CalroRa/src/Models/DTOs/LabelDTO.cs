/*
 * Holds a label's id and type as text.
 */
using System;

namespace CalroRa.Models.DTOs
{
    public class LabelDTO
    {
        public String LabelId { get; set; }
        public String LabelType { get; set; }
    }
}
