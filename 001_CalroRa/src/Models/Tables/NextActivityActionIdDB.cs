/*
 * Wraps a single long ActivityActionId and carries no SQLite attributes.
 */
namespace CalroRa.Models.Tables
{
    public class NextActivityActionIdDB
    {
        public long ActivityActionId { get; set; }
    }
}
