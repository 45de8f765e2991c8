using Newtonsoft.Json.Linq;

namespace Hardware.BrimeRiaSupport.Api.Models.SolutionFinder
{
	/// <summary>
	///     Acts as the root token/node that describes the Json object.
	/// </summary>
	public class SfJsonRootNode : SfJsonNode<SfJsonRootNodeRequiredFields>
	{
		/// <summary>
		///     Represents a constant value in the JSON as part of the root node to identify the config ID
		///     as an ADI Sense 1000.
		/// </summary>
		public const string ADISense1000ConfigID = "ADISense1000";

		/// <summary>
		///     Initializes a new instance of <see cref="SfJsonRootNode" /> class.
		/// </summary>
		/// <param name="jsonObject">Contains the underlying JSON object.</param>
		public SfJsonRootNode(JObject jsonObject) : base(jsonObject)
		{ }
	}
}
