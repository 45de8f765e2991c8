namespace Brimeria.Contracts.Enums
{
    /// <summary>
    /// Values are explicit, but JSON holds member names, so renaming a member breaks saved files.
    /// </summary>
    public enum OpenCircuitTests
    {
        Undefined = -1,
        True =0 , // Per Cycle
        False = 1, // Per Measurement. Slower 
        Cycle = 2 // Cycle
    }
    /// <summary>
    /// Disabled is 0 and Enabled is 1 implicitly.
    /// </summary>
    public enum MeasurementDiagnosticsModes
    {
        Undefined = -1,
        Disabled,
        Enabled // Global (CH) MUX Configuration Register Bit 6  When
                // set to Logic 1 before a conversion cycle, this bit enables
                // a diagnostic mode when the next conversion starts. In
                // this mode, the RSENSE terminal connects to REFOUT, the
                // reference ADC input MUX selection switches in the RSENSE
                // value of 0.0997, and in diagnostic mode, the DSP engine
                // writes the 0.0997 value to the uppermost 24 bits of the
                // Memory Map Results. The value read may include the
                // voltage drop of the REFIN switch (~0.9 Ohms) that was
                // enabled and disabled during the acquisition cycle. The
                // reference from options to disable the switch is the same as
                // for the RTD 4-wire conversion
    }
}
