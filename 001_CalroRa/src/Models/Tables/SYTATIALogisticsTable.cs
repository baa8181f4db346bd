using SQLite;

namespace CalroRa.Models.Tables
{
	/// <summary>
	/// SYTATIALogisticsTable
	/// </summary>
	public class SYTATIALogisticsTable
	{
		/// <summary>
		/// Gets or sets the logistics order identifier.
		/// </summary>
		/// <value>The logistics order identifier.</value>
		[PrimaryKey]
		public string LogisticsOrderID { get; set; }
		/// <summary>
		/// Gets or sets the identifier.
		/// </summary>
		/// <value>The identifier.</value>
		public int Id { get; set; }
		/// <summary>
		/// Gets or sets the name of the cust.
		/// </summary>
		/// <value>The name of the cust.</value>
		public string CustName { get; set; }
		/// <summary>
		/// Gets or sets the start logistics address.
		/// </summary>
		/// <value>The start logistics address.</value>
		public string StartLogisticsAddress { get; set; }
		/// <summary>
		/// Gets or sets the end logistics address.
		/// </summary>
		/// <value>The end logistics address.</value>
		public string EndLogisticsAddress { get; set; }
		/// <summary>
		/// Gets or sets the reference identifier1.
		/// </summary>
		/// <value>The reference identifier1.</value>
		public string ReferenceID1 { get; set; }
		/// <summary>
		/// Gets or sets the reference identifier2.
		/// </summary>
		/// <value>The reference identifier2.</value>
		public string ReferenceID2 { get; set; }
		/// <summary>
		/// Gets or sets the logistics order reco identifier.
		/// </summary>
		/// <value>The logistics order reco identifier.</value>
		public long LogisticsOrderRecId { get; set; }
	}
}
