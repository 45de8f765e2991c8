using System;

namespace Brimeria.Contracts.Enums
{
    public enum MeasurementTypes
    {
        Undefined = -1,
        /// <summary>
        /// Temperature is 0, so an unset MeasurementType holds it. It is the only type with extra
        /// checks in PerformTemperatureValidations.
        /// </summary>
        Temperature,
        Pressure,
        RelativeHumidity,
        Acceleration,
        Gas,
        Moisture,
        PH,
        Weight
    }

    public enum LookupTableOptions
    {
        Undefined = -1,
        Default, //<-- It doesn't belong to the GUI or CAKE interface. Calculated in run-time by GLC
        UserDefined, //<-- User Could have provide a set of inputs to overwrite the default lookupTable
    }

    public enum LookupTableTypes
    {
        Undefined = -1,
        /// <summary>
        /// SingleLookupTable always reports Simple.
        /// </summary>
        Simple, 
        Compound
    }

    public enum DataReadyModes
    {
        Undefined = -1,
        PerMeasurement = 0,   // Multi-cycle mode
        PerCycle = 1,         // continous or single cycle modes
        FifoFull = 2          // continous or single cycle modes
    }

    public enum OperatingMode
    {
        Undefined = -1,
        Single = 0,
        Continuous = 1, // set by Ext   
        Multicycle = 2,
    }


        public enum ExcitationStates
        {
            Undefined = -1,
            CyclePower = 0,         // Cycle Power. Excitation Channel during next excitation pulse, off during the remainder of the cycle.
            AlwaysOn = 1,           // set by Ext
           
        }

      
}
