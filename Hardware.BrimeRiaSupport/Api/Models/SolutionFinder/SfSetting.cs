using System.Diagnostics;
using Brimeria.Contracts.Enums;

namespace Hardware.BrimeRiaSupport.Api.Models.SolutionFinder
{
    /// <summary>
    ///     Represents an <see cref="SfSetting" /> object to be used with the Solution Finder import
    ///     and export Json fucntionality.
    ///     <br />
    ///     <para>
    ///         Be default, this object determines it's sensor (by channel &amp; interface) by using a
    ///         <see cref="Channels" /> value.
    ///         <br />
    ///         <strong>NOTE: Optionally, this can be unassigned (set to -1) since some settings can be shared across channels.</strong>
    ///     </para>
    /// </summary>
    [DebuggerDisplay("{ID}, {Sensor}, {TextValue}")]
    public class SfSetting
    {
        /// <summary>
        ///     Initializes a new instance of <see cref="SfSetting" /> class.
        /// </summary>
        /// <param name="id"><see cref="SfJsonNode{TEnum}" /> key associted with element value pair.</param>
        /// <param name="textValue">Underlying text value for the element value pair.</param>
        /// <param name="sensor">The sensor associated with the key/value element.</param>
        public SfSetting(string id, string textValue, Channels sensor)
        {
            // No validation; ID and TextValue may be null, and Sensor may be the unassigned (-1)
            // value.
            ID = id;
            TextValue = textValue;
            Sensor = sensor;
        }

        /// <summary>
        ///     Gets the ADI SF ID used in the JSON element id key.
        /// </summary>
        public string ID { protected set; get; }

        /// <summary>
        ///     Gets the underlying JSON version of the value.
        /// </summary>
        public string TextValue { protected set; get; }

        /// <summary>
        ///     Gets the <see cref="Channels" /> value representing the sensor and channel
        ///     the setting is associated with.
        ///     <br />
        ///     <para>
        ///         If unassigned, it's value is set to -1.
        ///     </para>
        /// </summary>
        public Channels Sensor { protected set; get; }
    }
}
