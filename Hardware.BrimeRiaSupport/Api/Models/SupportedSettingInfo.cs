using System;
using Hardware.BrimeRiaSupport.Api.Contracts;
using Brimeria.Contracts.Enums;

namespace Hardware.BrimeRiaSupport.Api.Models
{
	/// <summary>
	/// Describes one supported setting: its property, enum type, firmware ID, scope, and the
	/// inclusive channel range from FromChannel to ToChannel.
	/// </summary>
	public class SupportedSettingInfo
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="SupportedSettingInfo"/> class.
		/// </summary>
		/// <param name="propertyName">Settings corresponding property name</param>
		/// <param name="type">Settings corresponding enum type</param>
		/// <param name="firmwareID">Settings firmware name</param>
		/// <param name="scope">Settings scope</param>
		/// <param name="fromChannel">Starting channel</param>
		/// <param name="toChannel">Ending channel</param>
		public SupportedSettingInfo(string propertyName, Type type, string firmwareID, BrimeRiaSettingScopes scope, Channels fromChannel,
									Channels toChannel)
		{
			// Values are stored unchecked. Nothing enforces FromChannel <= ToChannel or a non-null
			// name or type.
			PropertyName = propertyName;
			Type = type;
			FirmwareID = firmwareID;
			Scope = scope;
			FromChannel = fromChannel;
			ToChannel = toChannel;
		}

		/// <summary>
		/// Gets the name of the property.
		/// </summary>
		public string PropertyName { get; protected set; }

		/// <summary>
		/// Gets the type.
		/// </summary>
		public Type Type { get; protected set; }

		/// <summary>
		///  Gets the firmware ID.
		/// </summary>
		public string FirmwareID { get; protected set; }

		/// <summary>
		/// Gets the scope.
		/// </summary>
		public BrimeRiaSettingScopes Scope { get; protected set; }

		/// <summary>
		/// Gets the starting channel the setting supports
		/// </summary>
		public Channels FromChannel { get; protected set; }

		/// <summary>
		/// Gets the ending channel the setting supports
		/// </summary>
		public Channels ToChannel { get; protected set; }
	}
}
