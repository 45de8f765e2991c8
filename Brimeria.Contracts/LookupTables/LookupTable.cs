using Brimeria.Contracts.Enums;

namespace Brimeria.Contracts.LookupTables
{
    /// <summary>
    /// Subclasses compute TableSize and TableType. Neither has a setter, so neither is read from
    /// JSON.
    /// </summary>
    public abstract class LookupTable
    {
        /// <summary>
        /// Amount of cells: Value has to be at least 2
        /// </summary>
        public abstract int TableSize { get; }
        public abstract LookupTableTypes TableType { get; }

    }
}
