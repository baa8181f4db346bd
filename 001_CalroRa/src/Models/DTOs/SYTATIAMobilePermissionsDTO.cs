/*
 * Holds a worker's mobile permissions in four lists: navigation, activity, order and activity
 * handling unit. Each entry names an area and an option and carries text flags. The Enabled
 * methods answer whether a role or printing is allowed. The three lookup methods fetch the entry
 * for one option so that callers can read its flags.
 */
using System;
using System.Collections.Generic;

namespace CalroRa.Models.DTOs
{
    /// <summary>
    /// Entries in all four lists share this shape; MobilePermissionsOptions is the only field the
    /// methods below match on.
    /// </summary>
    public class SYTATIAMobilePermissionDTO
    {
        public String MobilePermissionsArea { get; set; }
        public String MobilePermissionsOptions { get; set; }
        public String PositionVerification { get; set; }
        public String EnableImageCapture { get; set; }
        public String AllowTags { get; set; }
        public String PerformQuarantine { get; set; }
    }

    public class SYTATIAMobilePermissionsDTO : ExternalDeviceBaseDTO
    {
        public List<SYTATIAMobilePermissionDTO> NavigationPermissions { get; set; }
        public List<SYTATIAMobilePermissionDTO> ActivityPermissions { get; set; }
        public List<SYTATIAMobilePermissionDTO> OrderPermissions { get; set; }
        public List<SYTATIAMobilePermissionDTO> ActivityHUPermissions { get; set; }

        public long HcmWorkerRecId { get; set; }

        /// <summary>
        /// An empty navigation list grants every role; a null one (nothing loaded before the first sign-in)
        /// grants none.
        /// </summary>
        public bool DriverEnabled()
        {
            var enabled = false;

            if (NavigationPermissions == null)
                enabled = false;
            else if (NavigationPermissions.Count == 0)
                enabled = true;
            else
            {
                // Stops at the first entry whose option is "Driver"; the remaining entries are not
                // examined.
                foreach (var p in this.NavigationPermissions)
                {
                    if (p.MobilePermissionsOptions == "Driver")
                    {
                        enabled = true;
                        break;
                    }
                }
            }

            return enabled;
        }

        /// <summary>
        /// Same null and empty rules as DriverEnabled, but matches the option "Dock".
        /// </summary>
        public bool DockEnabled()
        {
            var enabled = false;

            if (NavigationPermissions == null)
                enabled = false;
            else if (NavigationPermissions.Count == 0)
                enabled = true;
            else
            {
                foreach (var p in this.NavigationPermissions)
                {
                    if (p.MobilePermissionsOptions == "Dock")
                    {
                        enabled = true;
                        break;
                    }
                }
            }

            return enabled;
        }

        /// <summary>
        /// Uses the order list: an empty list grants printing; otherwise an entry with the option
        /// "Print" is needed.
        /// </summary>
        public bool PrintEnabled()
        {
            var enabled = false;

            if (OrderPermissions.Count == 0)
                enabled = true;
            else
            {
                foreach (var p in this.OrderPermissions)
                {
                    if (p.MobilePermissionsOptions == "Print")
                    {
                        enabled = true;
                        break;
                    }
                }
            }

            return enabled;
        }

        public SYTATIAMobilePermissionDTO GetNavigationOption(String option)
        {
            // Starts with a new empty entry, so when no option matches the caller gets a non-null
            // object whose fields are all null.
            var foundOption = new SYTATIAMobilePermissionDTO();
            foreach (var p in this.NavigationPermissions)
            {
                // Matching is exact and case-sensitive, and the first match wins when an option
                // appears twice.
                if (p.MobilePermissionsOptions == option)
                {
                    foundOption = p;
                    break;
                }
            }

            return foundOption;
        }

        public SYTATIAMobilePermissionDTO GetActivityOption(String option)
        {
            // "Locate" is looked up as "Transfer", so both share one permission entry.
            // GetOrderOption maps it the same way; GetNavigationOption does not.
            if (option == "Locate")
                option = "Transfer";
            var foundOption = new SYTATIAMobilePermissionDTO();
            foreach (var p in this.ActivityPermissions)
            {
                if (p.MobilePermissionsOptions == option)
                {
                    foundOption = p;
                    break;
                }
            }

            return foundOption;
        }

        public SYTATIAMobilePermissionDTO GetOrderOption(String option)
        {
            if (option == "Locate")
                option = "Transfer";
            var foundOption = new SYTATIAMobilePermissionDTO();
            foreach (var p in this.OrderPermissions)
            {
                if (p.MobilePermissionsOptions == option)
                {
                    foundOption = p;
                    break;
                }
            }

            return foundOption;
        }
    }
}
