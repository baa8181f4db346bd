namespace CalroRa.Models.Tables
{
    /// <summary>
    /// Has no SQLite attributes; the values appear to be parameter settings read as a single
    /// record.
    /// </summary>
    public class SYTATIAParameter
    {
		#region Properties

		/// <summary>
		/// Gets or sets the odataetag.
		/// </summary>
		/// <value>The odataetag.</value>
		public string Odataetag { get; set; }
		/// <summary>
		/// Gets or sets the parameters key.
		/// </summary>
		/// <value>The parameters key.</value>
		public int ParametersKey { get; set; }
		/// <summary>
		/// Gets or sets the sytatia maximum tolerance.
		/// </summary>
		/// <value>The sytatia maximum tolerance.</value>
		public int SYTATIAMaximumTolerance { get; set; }
		/// <summary>
		/// Gets or sets the sytatia depart color.
		/// </summary>
		/// <value>The sytatia depart color.</value>
		public int SYTATIADepartColor { get; set; }
		/// <summary>
		/// Gets or sets the sytatia duration color.
		/// </summary>
		/// <value>The sytatia duration color.</value>
		public int SYTATIADurationColor { get; set; }
		/// <summary>
		/// Gets or sets the sytatia validate activity pair.
		/// </summary>
		/// <value>The sytatia validate activity pair.</value>
		public string SYTATIAValidateActivityPair { get; set; }
        /// <summary>
        /// Gets or sets the sytatia external device hos.
        /// </summary>
        /// <value>The sytatia external device hos.</value>
        public string SYTATIAExternalDeviceHOS { get; set; }
		/// <summary>
		/// Gets or sets the sytatia mobile meters between gps.
		/// </summary>
		/// <value>The sytatia mobile meters between gps.</value>
		public int SYTATIAMobileMetersBetweenGPS { get; set; }
		/// <summary>
		/// Gets or sets the sytatia route map key.
		/// </summary>
		/// <value>The sytatia route map key.</value>
		public string SYTATIARouteMapKey { get; set; }
		/// <summary>
		/// Gets or sets the sytatia docu type signature.
		/// </summary>
		/// <value>The sytatia docu type signature.</value>
		public string SYTATIADocuTypeSignature { get; set; }
		/// <summary>
		/// Gets or sets the sytatia docu type note.
		/// </summary>
		/// <value>The sytatia docu type note.</value>
		public string SYTATIADocuTypeNote { get; set; }
		/// <summary>
		/// Gets or sets the sytatia mobile seconds between gps.
		/// </summary>
		/// <value>The sytatia mobile seconds between gps.</value>
		public int SYTATIAMobileSecondsBetweenGPS { get; set; }
		/// <summary>
		/// Gets or sets the sytatia speed.
		/// </summary>
		/// <value>The sytatia speed.</value>
		public int SYTATIASpeed { get; set; }
		/// <summary>
		/// Gets or sets the type of the sytatia map.
		/// </summary>
		/// <value>The type of the sytatia map.</value>
		public string SYTATIAMapType { get; set; }
		/// <summary>
		/// Gets or sets the sytatia stop color.
		/// </summary>
		/// <value>The sytatia stop color.</value>
		public int SYTATIAStopColor { get; set; }
		/// <summary>
		/// Gets or sets the sytatia execute external device maximum threads.
		/// </summary>
		/// <value>The sytatia execute external device maximum threads.</value>
		public int SYTATIAExecuteExternalDeviceMaxThreads { get; set; }
		/// <summary>
		/// Gets or sets the sytatia open activity time color.
		/// </summary>
		/// <value>The sytatia open activity time color.</value>
		public int SYTATIAOpenActivityTimeColor { get; set; }
		/// <summary>
		/// Gets or sets the sytatia arrive color.
		/// </summary>
		/// <value>The sytatia arrive color.</value>
		public int SYTATIAArriveColor { get; set; }
		/// <summary>
		/// Gets or sets the sytatia docu type image.
		/// </summary>
		/// <value>The sytatia docu type image.</value>
		public string SYTATIADocuTypeImage { get; set; }
		/// <summary>
		/// Gets or sets the sytatia create address information.
		/// </summary>
		/// <value>The sytatia create address information.</value>
		public string SYTATIACreateAddressInformation { get; set; }
		/// <summary>
		/// Gets or sets the sytatia maximum distance.
		/// </summary>
		/// <value>The sytatia maximum distance.</value>
		public int SYTATIAMaxDistance { get; set; }
		/// <summary>
		/// Gets or sets the sytatia delay ipq minutes.
		/// </summary>
		/// <value>The sytatia delay ipq minutes.</value>
		public int SYTATIADelayIPQMinutes { get; set; }
		/// <summary>
		/// Gets or sets the sytatia use base payroll.
		/// </summary>
		/// <value>The sytatia use base payroll.</value>
		public string SYTATIAUseBasePayroll { get; set; }
        /// <summary>
        /// Gets or sets the sytatia mobile bing key.
        /// </summary>
        /// <value>The sytatia mobile bing key.</value>
        public string SYTATIAMobileBingKey { get; set; }
        /// <summary>
        /// Gets or sets the lexmobile google directions key.
        /// </summary>
        /// <value>The lexmobile google directions key.</value>
        public string SYTATIAMobileGoogleDirectionsKey { get; set; }

		#endregion Properties
	}
}
