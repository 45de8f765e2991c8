using System.Collections.Generic;
using System.Linq;
using Brimeria.Contracts.Enums;

namespace Brimeria.Contracts.LookupTables
{
    public class SingleLookupTable : LookupTable
    {
        public List<SingleTableInput> Inputs { get; set; } = new List<SingleTableInput>();

        public override int TableSize
        {
            get
            {
                // A null Inputs list, which the public setter allows, gives size 0.
                if (Inputs == null) { return 0; }

                return Inputs.Count();
            }
        }

        /// <summary>
        /// When this track into the enum forward will be another set of measurement
        /// </summary>
        public MeasurementTypes InputType { get; set; }

        /// <summary>
        /// Fixed: this class always reports Simple.
        /// </summary>
        public override LookupTableTypes TableType => LookupTableTypes.Simple;
    }
}
