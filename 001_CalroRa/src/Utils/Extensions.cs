using System;
using System.Collections.Generic;

namespace CalroRa.Utils
{
    /// <summary>
    /// Parsing helpers.
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// Reads "key=value&amp;key=value" text (an imported connection or its QR code) into a
        /// dictionary. Values may be percent-encoded; only the first '=' of a pair splits it, and
        /// a later pair with the same key wins.
        /// </summary>
        public static Dictionary<string, string> ParseConnectionString(string connectionString)
        {
            var result = new Dictionary<string, string>();

            foreach (var pair in connectionString.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int split = pair.IndexOf('=');
                if (split <= 0)
                    continue;

                result[pair.Substring(0, split).Trim()] = Uri.UnescapeDataString(pair.Substring(split + 1).Trim());
            }

            return result;
        }
    }
}
