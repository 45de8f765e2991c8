/*
 * Pairs a sensor's data with a function string and the ids of its measurement definitions; the id
 * list starts empty, not null.
 */
using System.Collections.Generic;

namespace Brimeria.Contracts
{
    public class SensorDefinitionDto
    {
        public string Function {get;set;}

        public SensorDataDto Sensor { get; set; }

        public List<int> MeasurementDefinitionIds { get; set; } = new List<int>();
    }
}
