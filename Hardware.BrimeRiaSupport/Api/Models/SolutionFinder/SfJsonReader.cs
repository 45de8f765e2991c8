using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Hardware.BrimeRiaSupport.Helpers;
using Brimeria.Contracts.Enums;
using Newtonsoft.Json.Linq;

namespace Hardware.BrimeRiaSupport.Api.Models.SolutionFinder
{
	/// <summary>
	///     Responsible for handling a Solution Finder exported JSON file.
	/// </summary>
	public class SfJsonReader
	{
		/// <summary>
		///     A constant string used to look-up the <see cref="DigitalSensorParametersField" /> since in the Data Visualizer
		///     it's stored under a "Top-level"/independent + <see cref="DigitalSensorParametersField" /> + "Second-level"/sensor-specific.
		/// </summary>
		private const string DigitalSensorParametersField = "DigitalSensorParameters";

		/// <summary>
		///     The default JSON filename in Adi Sense 1000 JSON settings.
		/// </summary>
		public const string DefaultFileName = "AdiSense1000SolutionDefault.json";

		/// <summary>
		///     Reads the specified <paramref name="jsonData" /> and parses it into a list of AdiSense settings.
		/// </summary>
		/// <param name="jsonData">Raw JSON data.</param>
		/// <returns>A list of AdiSense settings from the specified Json.</returns>
		public List<SfSetting> ParseJson(string jsonData)
		{
			Throw.IfArgNullOrWhitespace(() => jsonData);
			// JObject.Parse throws on malformed JSON or when the root is not an object, before the
			// checks below run.
			JObject parsedRootJToken = JObject.Parse(jsonData);
			if (!parsedRootJToken.HasValues)
			{
				throw new FormatException("No values could be parsed.");
			}

			// Load the root node of the parsed object tree and validate it has the required keys.
			// Note, the root node is the entire JSON tree.
			var rootNode = new SfJsonRootNode(parsedRootJToken);
			// HasAllKeys guarantees the indexer lookups below return non-null tokens.
			if (!rootNode.HasAllKeys())
			{
				throw new FormatException("The supplied JSON does not have the expected root node structure. " +
				                          "There are required elements missing.");
			}

			// Ensure the config ID is a GUID.
			string configIdString = rootNode[SfJsonRootNodeRequiredFields.ConfigId].ToString();
			// ConfigId has to parse as a GUID; any other text is rejected.
			if (!Guid.TryParse(configIdString, out _))
			{
				throw new FormatException("Invalid ConfigId. Expected [ADISense1000], received [" + configIdString + "].");
			}

			JToken sfPlatforms = rootNode[SfJsonRootNodeRequiredFields.Platforms];
			// HasValues is tested first, so an empty array also fails, along with any non-array
			// value.
			if (!sfPlatforms.HasValues || sfPlatforms.Type != JTokenType.Array)
			{
				throw new FormatException("Expected array at element [Platforms].");
			}
			// Only the first platform entry is read; any further array elements are ignored.
			JToken sfPlatformAdiSense1000Config = sfPlatforms.First;

			var settings = new List<SfSetting>();

			// Note that there's certain common settings under 'AVAG Platform', like Timers and such,
			// that don't actually belong to a sensor and can be set the same across channels so there's only
			// one set of them.
			Channels independentChannel = Channels.Undefined;

			// Top-level properties become settings on the unassigned (-1) channel, except
			// MeasurementConfigurations, which holds the per-sensor blocks.
			foreach (JToken child in sfPlatformAdiSense1000Config.Children())
			{
				if (child.Type != JTokenType.Property)
				{
					// nothing to parse, do not process
					continue;
				}

				var property = (JProperty) child;
				if (property.Name == "MeasurementConfigurations")
				{
					settings.AddRange(ParseHardwareSettingsNode(property));
				}
				else
				{
					// property.First is the property's value token; nested objects are skipped,
					// while arrays and scalars fall through and are kept.
					if (property.First.Type == JTokenType.Object)
					{
						// nested objects in the independent section are not processed.
						continue;
					}

					// Scalars give their plain text; an array gives its JSON text.
					var value = property.Value.ToString();
					settings.Add(new SfSetting(property.Name, value, independentChannel));
				}
			}

			return settings;
		}

		private List<SfSetting> ParseHardwareSettingsNode(JProperty propertyNode)
		{
			var settings = new List<SfSetting>();
			// The property's only child is its value. Only object children in it are treated as
			// sensors; other entries are skipped.
			JToken configuration = propertyNode.Children().First();
			foreach (JToken child in configuration.Children())
			{
				// Channel configuration nodes.
				if (child.Type == JTokenType.Object)
				{
					// sensor node
					var sensor = (JObject) child;
					settings.AddRange(ParseSensorNode(sensor));
				}
			}
			return settings;
		}

		private List<SfSetting> ParseSensorNode(JObject sensorObject, Channels? sensorChannel = null)
		{
			var settings = new List<SfSetting>();
			// The top-level call has no channel and reads it from ChannelAssignment. The recursive
			// call for digital parameters passes the parent's channel instead.
			if (!sensorChannel.HasValue)
			{
				// The ChannelAssignment is a 'root' level element for each sensor segment - identifying the
				// basic sensor for the node the channel is.
				// SO those only need to really be parsed for non-digital initial level nodes.

				string channelAssignmentText = sensorObject["ChannelAssignment"]?.ToString();
				if (string.IsNullOrWhiteSpace(channelAssignmentText))
				{
					throw new FormatException("One of the elements of object MeasurementConfigurations does " +
					                          "not contain a required property [ChannelAssignment] to identify the sensor it's for.");
				}
				// Enum.TryParse is case-sensitive here and also accepts numeric text, so "0"
				// parses to the channel with value 0.
				if (!Enum.TryParse(channelAssignmentText, out Channels sensor))
				{
					throw new FormatException("[" + channelAssignmentText + "] is not a valid sensor.");
				}
				sensorChannel = sensor;
			}

			foreach (JToken child in sensorObject.Children())
			{
				var curChild = child as JProperty;
				if (curChild == null)
				{
					continue;
				}

				// Digital parameters are flattened onto the same channel as their parent sensor
				// rather than kept as a nested level.
				if (DigitalSensorParametersField.Equals(curChild.Name, StringComparison.OrdinalIgnoreCase))
				{
					// The cast throws InvalidCastException if DigitalSensorParameters is not a
					// JSON object.
					settings.AddRange(ParseSensorNode((JObject) curChild.Value, sensorChannel));
				}
				else
				{
					// ChannelAssignment itself is also emitted as a setting. Non-scalar values are
					// stored as JSON text.
					string value = curChild.Value.ToString();
					settings.Add(new SfSetting(curChild.Name, value, sensorChannel.Value));
				}
			}
			return settings;
		}

		/// <summary>
		///     Reads and returns raw contents of the default SF exported Json file contained within
		///     the specified path and associated file name.
		/// </summary>
		/// <param name="path">The path to where <paramref name="fileName" /> is located.</param>
		/// <param name="fileName">The name of the Json file to parse.</param>
		/// <returns>A string containing the raw Json text representation.</returns>
		/// <exception cref="FileNotFoundException">Specified file, as composed, could not be found.</exception>
		/// <exception cref="ArgumentNullException">
		///     <para>Specified <paramref name="path" /> is <c>null</c>.</para>
		///     <para>Specified <paramref name="fileName" /> is <c>null</c>.</para>
		/// </exception>
		/// <exception cref="ArgumentException">
		///     <para>Specified <paramref name="path" /> was only composed of whitespace, empty, or another ArgumentException issue.</para>
		///     <para>Specified <paramref name="fileName" /> was only composed of whitespace, empty, or another ArgumentException issue.</para>
		/// </exception>
		public string ReadFile(string path, string fileName = DefaultFileName)
		{
			Throw.IfArgNullOrWhitespace(() => path);
			Throw.IfArgNullOrWhitespace(() => fileName);

			string fullPath = Path.Combine(path, fileName);
			// Checked up front so a missing file gives a message containing the composed path.
			if (!File.Exists(fullPath))
			{
				throw new FileNotFoundException("Unable to find default settings file [" + fullPath + "].");
			}
			return File.ReadAllText(fullPath);
		}
	}
}
