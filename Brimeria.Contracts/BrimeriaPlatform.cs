using System.Collections.Generic;
using Brimeria.Contracts.Enums;
using System.ComponentModel.DataAnnotations;

namespace Brimeria.Contracts
{
    /// <summary>
    /// Settings for one board. Validate collects the results of every measurement configuration,
    /// then this platform's own attribute failures.
    /// </summary>
    public class BrimeriaPlatform : BrimeriaContractsBase
    {
        /// <summary>
        /// Platform id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Must not be null, since Validate enumerates it.
        /// </summary>
        public List<MeasurementConfiguration> MeasurementConfigurations { get; set; } = new List<MeasurementConfiguration>();
        
        public PowerModes PowerMode { get; set; }

        /// <summary>
        /// If the global diagnostics are disabled none of the individual ones will be executed
        /// Regardless in which mode the diagnostics are configured.
        /// </summary>
        public bool GlobalDiagnostics { get; set; } = true;

        public MeasurementDiagnosticsModes MeasurementDiagnosticsMode { get; set; } = MeasurementDiagnosticsModes.Undefined;
        
        
        public OpenCircuitTests OpenCircuitTest { get; set; } = OpenCircuitTests.Undefined;

        /// <summary>
        /// Per measurement, cycle or until fifo is full. 
        /// </summary>
        public OperatingMode OperatingMode { get; set; } = OperatingMode.Undefined;

        /// <summary>
        /// Ready mode for the measurements
        /// </summary>
        public DataReadyModes DataReadyMode { get; set; } = DataReadyModes.Undefined;


        /// <summary>
        /// During Excitation channel during next excitation pulse, off during the remainder of the cycle.
        /// </summary>
        public ExcitationStates ExcitationState { get;set; }

        /// <summary>
        /// External ref. 0 - 3.6V
        /// </summary>

        [Range(0, 3.6)]
        public double ExternalVRef { get; set; }

        [Range(0, 1000)]
        public double CycleIntervalSeconds { get; set; }

        /// <summary>
        /// To turn ON and OFF the VBIAS
        /// </summary>
        public VBiasEnableValues VBiasEnabled { get; set; } = VBiasEnableValues.Undefined;


        public GroundSwitches GroundSwitch { get; set; }= GroundSwitches.Undefined;


        /// <summary>
        /// // Analog reference. 3 - 3.6V 
        /// </summary>
        [Range(3, 3.6)]
        public double AVDD { get; set; } = 3.3;


        /// <summary>
        ///  = 0 -> Disabled
        ///  = Other -> RSense's actual value
        /// </summary>
        [Range(0, 10000)]
        public double RSenseValue { get; set; }

        public override BrimeriaValidationResult Validate()
        {
            var result = new BrimeriaValidationResult();

            // Elements keep list order: all of each configuration's elements come first, then the
            // platform's own annotation failures.
            foreach (var config in MeasurementConfigurations)
            {
                var measurementResult = config.Validate();

                result.Elements.AddRange(measurementResult.Elements);
            }

            // Checks ExternalVRef from 0 to 3.6, CycleIntervalSeconds from 0 to 1000, AVDD from 3
            // to 3.6 and RSenseValue from 0 to 10000, all inclusive. The annotations on each
            // configuration are not checked by this call.
            result.Elements.AddRange(ValidateDataAnnotations());

            return result;
        }
    }
}
