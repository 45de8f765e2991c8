using Brimeria.Contracts.Attributes;
using Brimeria.Contracts.Enums;

namespace Brimeria.Contracts
{
    public class BrimeriaSensor : BrimeriaContractsBase
    {
        /// <summary>
        /// Unique identifier that belongs in the universe of possible values of Brimeria Database
        /// </summary>
        public int Id { get; set; }


        public string SensorBoardId { get; set; }

        public string ManufacturerPartNumber { get; set; }

        public SensorTypes SensorType { get; set; }

        [AllowUndefined] public SensorConfigs Config { get; set; }
        [AllowUndefined] public SensorDetails Details { get; set; }

        public double SensorSettlingTimeSeconds { get; set; } = 0.0005;

        /// <summary>
        /// Explicitly Undefined, while SensorType and LookupTableOption start at 0.
        /// </summary>
        [AllowUndefined] public RtdCurves RtdCurve { get; set; } = RtdCurves.Undefined;

        /// <summary>
        /// If a user excludes the upper lookuptable then GLC will generate it
        /// Custom==> user defined lookuptable using GLC.
        /// </summary>
        public LookupTableOptions LookupTableOption { get; set; }


        public double? SensorOutputMax { get; set; }
        public double? SensorOutputMin { get; set; }


        /// <summary>
        /// Always returns an empty result, so a sensor adds no elements to its configuration's
        /// validation.
        /// </summary>
        public override BrimeriaValidationResult Validate()  => new BrimeriaValidationResult(); 
    }
}
