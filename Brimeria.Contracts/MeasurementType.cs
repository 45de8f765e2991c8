/*
 * Plain data record for a measurement kind's bounds, step unit, minimum range and measurement cap,
 * with no logic.
 */
using Brimeria.Contracts.Enums;

namespace Brimeria.Contracts
{
    public class MeasurementType
    {
        public double Min { get; set; }

        public double Max { get; set; }

        public MeasurementTypes Name { get; set; }

        public int MaxNumberOfMeasurements { get; set; }

        public double MeasurementStepUnit { get; set; }

        public double MinRange { get; set; }
    }
}
