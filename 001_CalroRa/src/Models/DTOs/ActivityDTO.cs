/*
 * Holds an activity's id and status; StatusColorReadable puts "#" before StatusColor, so "FF0000"
 * becomes "#FF0000".
 */
using CalroRa.Helpers;
using System;

namespace CalroRa.Models.DTOs
{
    public class ActivityDTO
    {
        public string ActivityId { get; set; }
        public string StatusId { get; set; }
        public string StatusColor { get; set; }

        public String StatusColorReadable
        {
            get { return "#" + StatusColor; }
        }
    }
}
