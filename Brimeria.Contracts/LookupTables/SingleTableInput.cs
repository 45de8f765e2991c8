using Brimeria.Contracts.Enums;
using Brimeria.Contracts.LookupTables;

namespace Brimeria.Contracts.LookupTables

{
    /// <summary>
    /// One row of the table. Rows keep the order of the Inputs list.
    /// </summary>
    public class SingleTableInput 
    {
        /// <summary>
        /// User read value
        /// Its is just the constraints for the input table for the case of Valid Inputs
        /// </summary>
        public  double   UserInput { get; set; }
        /// <summary>
        /// User define value
        /// </summary>
        public double     RawReading { get; set; }
    }
}
