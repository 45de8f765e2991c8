using System;
using Hardware.BrimeRiaSupport.Helpers;
using Newtonsoft.Json.Linq;

namespace Hardware.BrimeRiaSupport.Api.Models.SolutionFinder
{
	/// <summary>
	///     Provides a base class for any <see cref="Newtonsoft.Json" /> nodes in the SF JSON.
	/// </summary>
	/// <typeparam name="TEnum">
	///     The <see cref="Enum" /> type to get child node keys from.
	///     <br />
	///     <strong>NOTE: This type must be an enum.</strong>
	/// </typeparam>
	public class SfJsonNode<TEnum> where TEnum : struct, IComparable, IConvertible, IFormattable
	{
		/// <summary>
		///     Initializes a new instance of <see cref="SfJsonNode{TEnum}" /> class.
		/// </summary>
		/// <param name="jsonObject">Contains the underlying JSON object.</param>
		/// <exception cref="InvalidOperationException"><typeparamref name="TEnum" /> was not an enum type.</exception>
		/// <remarks>Should never occur in PROD.</remarks>
		public SfJsonNode(JObject jsonObject)
		{
			// The JSON object is stored before the enum check, but a failed check throws, so no
			// instance escapes.
			JsonObject = jsonObject;
			// The generic constraints can only narrow TEnum to value types like enums, so
			// enum-ness has to be checked at run time.
			if (!typeof(TEnum).IsEnum)
			{
				throw new InvalidOperationException("Type " + typeof(TEnum).Name + " must be an enum.");
			}
		}

		/// <summary>
		///     Gets the underlying <see cref="Newtonsoft.Json" /> object.
		///     <br />
		///     <para>
		///         When handling <see cref="Newtonsoft.Json" /> objects, the type created
		///         is a <see cref="JObject" /> which is essentially the represention for the json 
		///         object {...}
		///         <br />
		///         To access the value properties, use keys via <see cref="this[TEnum]" />.
		///     </para>
		/// </summary>
		public JObject JsonObject { get; }

		/// <summary>
		///     Gets a Json child element from a specified <paramref name="key" />.
		///     <br />
		///     <para>
		///         If no child nodes exist with specified key, the value returned is null.
		///     </para>
		/// </summary>
		/// <param name="key">Enum value to look-up in Json nectar node.</param>
		/// <returns><see cref="JToken" /> containing the requested value or null if not exists.</returns>
		public JToken this[TEnum key] => JsonObject[key.ToString()];

		/// <summary>
		///     Validates whether the node has every child/key element as defined by the enum that belongs
		///     to the type <typeparamref name="TEnum" />.
		/// </summary>
		/// <returns><c>false</c> if any value of <typeparamref name="TEnum"/> doesn't exist as a key value;
		///          otherwise, <c>true</c></returns>
		public bool HasAllKeys()
		{
			// If there's nothing assigned to the block, it doesn't really have keys and the next checkes will
			//  throw a NRE.
			if (JsonObject == null || !JsonObject.HasValues)
			{
				// An empty object has no keys, so it fails validation rather than passing
				// vacuously for an enum with no members.
				return false;
			}

			bool hasAllKeys = true;
			// Example: for an enum {ConfigId, Platforms}, the object must contain both names
			// exactly; one missing name stops the loop and returns false.
			foreach (TEnum key in Enum.GetValues(typeof(TEnum)))
			{
				// JObject.TryGetValue(string) matches the key name exactly, so JSON key casing
				// must equal the enum member name.
				if (!JsonObject.TryGetValue(key.ToString(), out _))
				{
					hasAllKeys = false;
					break;
				}
			}
			return hasAllKeys;
		}
	}
}
