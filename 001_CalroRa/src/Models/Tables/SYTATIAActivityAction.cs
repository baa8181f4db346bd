using SQLite;

namespace CalroRa.Models.Tables
{
	/// <summary>
	/// SYTATIAActivityAction
	/// </summary>
	public class SYTATIAActivityAction
	{
		/// <summary>
		/// Gets or sets the sytatia action reco identifier.
		/// </summary>
		/// <value>The sytatia action reco identifier.</value>
		[PrimaryKey]
		public long SYTATIAActionRecId { get; set; }
		/// <summary>
		/// Gets or sets the sytatia action identifier.
		/// </summary>
		/// <value>The sytatia action identifier.</value>
		public string SYTATIAActionId { get; set; }
		/// <summary>
		/// Gets or sets the description.
		/// </summary>
		/// <value>The description.</value>
		public string Description { get; set; }
		/// <summary>
		/// Gets or sets the sytatia hours of service task.
		/// </summary>
		/// <value>The sytatia hours of service task.</value>
		public string SYTATIAHoursOfServiceTask { get; set; }
		/// <summary>
		/// Gets or sets the sytatia activity to status sytatia status identifier.
		/// </summary>
		/// <value>The sytatia activity to status sytatia status identifier.</value>
		public string SYTATIAActivityToStatus_SYTATIAStatusId { get; set; }
		/// <summary>
		/// Gets or sets the type of the sytatia transfer.
		/// </summary>
		/// <value>The type of the sytatia transfer.</value>
		public string SYTATIATransferType { get; set; }
		/// <summary>
		/// Gets or sets the color.
		/// </summary>
		/// <value>The color.</value>
		public string Color { get; set; }
		/// <summary>
		/// Gets or sets the type of the sytatia activity to status sytatia status group.
		/// </summary>
		/// <value>The type of the sytatia activity to status sytatia status group.</value>
		public string SYTATIAActivityToStatus_SYTATIAStatusGroupType { get; set; }
		/// <summary>
		/// Gets or sets the type of the sytatia action.
		/// </summary>
		/// <value>The type of the sytatia action.</value>
		public string SYTATIAActionType { get; set; }
		/// <summary>
		/// Gets or sets the type of the sytatia default adjustment code.
		/// </summary>
		/// <value>The type of the sytatia default adjustment code.</value>
		public string SYTATIADefaultAdjustmentTypeCode { get; set; }
		/// <summary>
		/// Gets or sets the sytatia logistics line to status sytatia status identifier.
		/// </summary>
		/// <value>The sytatia logistics line to status sytatia status identifier.</value>
		public string SYTATIALogisticsLineToStatus_SYTATIAStatusId { get; set; }
		/// <summary>
		/// Gets or sets the type of the sytatia logistics line to status sytatia status group.
		/// </summary>
		/// <value>The type of the sytatia logistics line to status sytatia status group.</value>
		public string SYTATIALogisticsLineToStatus_SYTATIAStatusGroupType { get; set; }

        /// <summary>
        /// Gets the hexadecimal color readable.
        /// </summary>
        /// <value>The hexadecimal color readable.</value>
        public string HexColorReadable => "#" + Color;
	}
}
