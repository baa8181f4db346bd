using SQLite;

using System.Collections.Generic;

using Xamarin.Forms;

namespace CalroRa.Models.Tables
{
	/// <summary>
	/// Has no primary key attribute, so SQLite-net cannot update or delete these rows by key.
	/// </summary>
	public class SYTATIAInspectionTypeCode
	{
		/// <summary>
		/// Gets or sets the sytatia inspection type identifier.
		/// </summary>
		/// <value>The sytatia inspection type identifier.</value>
		public string SYTATIAInspectionTypeId { get; set; }
		/// <summary>
		/// Gets or sets the sytatia inspection code.
		/// </summary>
		/// <value>The sytatia inspection code.</value>
		public string SYTATIAInspectionCode { get; set; }
        /// <summary>
        /// Gets or sets the sytatia sequence.
        /// </summary>
        /// <value>The sytatia sequence.</value>
        public int SYTATIASequence { get; set; }
        /// <summary>
        /// Gets or sets the sytatia comment required.
        /// </summary>
        /// <value>The sytatia comment required.</value>
        public string SYTATIACommentRequired { get; set; }

		/// <summary>
		/// Gets or sets the inspection code.
		/// </summary>
		/// <value>The inspection code.</value>
		[Ignore]
		public SYTATIAInspectionCodes InspectionCode { get; set; }
	}

	public class SYTATIAInspectionCodes
	{
		/// <summary>
		/// Gets or sets the sytatia inspection code.
		/// </summary>
		/// <value>The sytatia inspection code.</value>
		public string SYTATIAInspectionCode { get; set; }
		/// <summary>
		/// Gets or sets the sytatia inspection code category.
		/// </summary>
		/// <value>The sytatia inspection code category.</value>
		public string SYTATIAInspectionCodeCategory { get; set; }
		/// <summary>
		/// Gets or sets the description.
		/// </summary>
		/// <value>The description.</value>
		public string Description { get; set; }
        /// <summary>
        /// Gets or sets the sytatia inspection code uses.
        /// </summary>
        /// <value>The sytatia inspection code uses.</value>
        public string SYTATIAInspectionCodeUses { get; set; }

		/// <summary>
		/// Gets or sets the options.
		/// </summary>
		/// <value>The options.</value>
		[Ignore]
		public List<SYTATIAInspectionCodeOptions> Options { get; set; }
	}

	public class SYTATIAInspectionCodeOptions
	{
		/// <summary>
		/// Gets or sets the sytatia inspection code.
		/// </summary>
		/// <value>The sytatia inspection code.</value>
		public string SYTATIAInspectionCode { get; set; }
		/// <summary>
		/// Gets or sets the sytatia inspection code option value.
		/// </summary>
		/// <value>The sytatia inspection code option value.</value>
		public string SYTATIAInspectionCodeOptionValue { get; set; }
	}

    /// <summary>
    /// SYTATIAInspectionTypeId is the key that SYTATIAInspectionTypeCode rows refer to.
    /// </summary>
    public class SYTATIAInspectionType
	{
        /// <summary>
        /// Gets or sets the sytatia inspection type identifier.
        /// </summary>
        /// <value>The sytatia inspection type identifier.</value>
        [PrimaryKey]
        public string SYTATIAInspectionTypeId { get; set; }
		/// <summary>
		/// Gets or sets the description.
		/// </summary>
		/// <value>The description.</value>
		public string Description { get; set; }
	}
}
