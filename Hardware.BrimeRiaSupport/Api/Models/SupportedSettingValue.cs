namespace Hardware.BrimeRiaSupport.Api.Models
{
	/// <summary>
	///     Represents a Brimeria-supported setting and the value it will be set to.
	/// </summary>
	public class SupportedSettingValue
	{
		/// <summary>
		///     The BrimeRia-supported setting and its device-specific scope.
		/// </summary>
		public SupportedSettingInfo Setting { get; }

		/// <summary>
		///     The value that the <see cref="Setting" /> should be set to
		/// </summary>
		public object Value { get; }

		/// <summary>
		///     Initializes a new instance of the <see cref="SupportedSettingValue" /> class.
		/// </summary>
		/// <param name="setting">The property setting that BrimeRia will support.</param>
		/// <param name="value">The value that the <paramref name="setting" /> should be set to.</param>
		public SupportedSettingValue(SupportedSettingInfo setting, object value)
		{
			// Value is an untyped object and is not checked against Setting.Type, so a mismatch
			// only shows up where it is used.
			Setting = setting;
			Value = value;
		}
	}
}
