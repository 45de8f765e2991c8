/*
 * Holds the settings of one measurement channel and checks them for consistency.
 * SetDefinedModeHertz, which the rate-taking constructor also runs, fills SF, FilterType and
 * Notch1p2 from a preset rate. For an enabled measurement, Validate starts from the sensor's own
 * result and then adds the gain, filter, type, buffer, per-cycle count and thermocouple checks, in
 * that order. The DataAnnotations ranges on AdjustmentGain and MeasurementsPerCycle are evaluated
 * only through the base class helpers, not by Validate.
 */
using Brimeria.Contracts.Attributes;
using Brimeria.Contracts.Enums;
using Brimeria.Contracts.LookupTables;
using System.ComponentModel.DataAnnotations;
using System;
namespace Brimeria.Contracts
{
    public class MeasurementConfiguration : BrimeriaContractsBase
    {
        #region Building Configuration 

        /// <summary>
        /// When false, Validate skips every check and returns an empty, valid result.
        /// </summary>
        public bool MeasurementEnabled { get; set; } = true;

        #endregion

        #region Global Variables

        /// <summary>
        /// Time Delay: Used to minimize turn on transient errors when 
        /// the ADC has its reference bypassed between conversions.
        /// </summary>
        public double FrontEndSettlingTimeSeconds { get; set; } = 0.0005;

        /// <summary>
        /// Every validation message quotes this value, so an unset channel prints as "Undefined".
        /// Only Analog1 and Analog2 get the filter and buffer checks.
        /// </summary>
        public Channels ChannelAssignment { get; set; } = Channels.Undefined;
        public ChannelInterfaces ChannelInterface { get; set; } = ChannelInterfaces.Undefined;

      
        
        /// <summary>
        /// Chopping: None, Hardware (CHOP =1), Software (GND-VREFN), Hardware and software (CHOP =1 & GND-VREFN)
        /// This means sign variation for the noise reduction
        /// </summary>
        public ChopModes ChopMode{ get; set; }= ChopModes.Undefined;

        /// <summary>
        /// Where is going to be used the reference
        /// Internal, external, AVDD
        /// </summary>
        public References Reference { get; set; } = References.Undefined;
        /// <summary>
        /// 1.2 onboard filter to reduce the change of notch filter low
        /// </summary>
        public NotchOptions Notch1p2 { get; set; } = NotchOptions.Undefined;

        /// <summary>
        /// Starts Undefined, so an analog channel that never went through SetDefinedModeHertz fails
        /// Validate with AnalogSensorWithUndefinedFilterType.
        /// </summary>
        [AllowUndefined] public FilterTypes FilterType { get; set; } = FilterTypes.Undefined;

        public bool PublishMeasurement { get; set; } = true;
        public MeasurementConfiguration(){}

        /// <summary>
        /// Applies a preset rate at construction; an Undefined rate leaves SF, FilterType and
        /// Notch1p2 at their defaults.
        /// </summary>
        public MeasurementConfiguration(DefinedModeHzs definedModeHzs)
        {
            SetDefinedModeHertz(definedModeHzs);
        }

        /// <summary>
        /// Sets the three rate-dependent fields together; e.g. Hz30dot5 gives SF51, Sinc3 and
        /// Notch1p2 Disabled. Calling it again overwrites all three.
        /// </summary>
        public void SetDefinedModeHertz(DefinedModeHzs definedModeHzs)
        {
            switch (definedModeHzs)
            {
                // Hz122 is the only preset that uses Sinc4.
                case DefinedModeHzs.Hz122:    
                    SF = SFValues.SF7;
                    FilterType = FilterTypes.Sinc4;
                    Notch1p2 = NotchOptions.Disabled;
                    break;
                case DefinedModeHzs.Hz61: 
                    SF = SFValues.SF31;
                    FilterType = FilterTypes.Sinc3;
                    Notch1p2 = NotchOptions.Disabled;
                    break;
                case DefinedModeHzs.Hz30dot5: 
                    SF = SFValues.SF51;
                    FilterType = FilterTypes.Sinc3;
                    Notch1p2 = NotchOptions.Disabled;
                    break;
                case DefinedModeHzs.Hz10: 
                    SF = SFValues.SF124;
                    FilterType = FilterTypes.Sinc3;
                    Notch1p2 = NotchOptions.Disabled;
                    break;
                case DefinedModeHzs.Hz8dot24: 
                    SF = SFValues.SF125;
                    FilterType = FilterTypes.Sinc3;
                    // Hz8dot24 is the only preset that enables Notch1p2.
                    Notch1p2 = NotchOptions.Enabled;
                    break;
                case DefinedModeHzs.Hz5: 
                    SF = SFValues.SF127;
                    FilterType = FilterTypes.Sinc3;
                    Notch1p2 = NotchOptions.Disabled;
                    break;
                // Undefined, or any unnamed value, falls through without touching SF, FilterType
                // or Notch1p2.
                default: 
                    break;
            }
        }
        /// <summary>
        /// It will limit the noise by zeroing it out. It depends in the sensor and can affect of the linearity.
        /// </summary>
        public float Offset { get; set;}

        /// <summary>
        /// It will adjust the measurement to a desire value depending the figures
        /// </summary>
        [Range(0.00001, 10)]
        public float AdjustmentGain { get; set; }
        /// <summary>
        /// Applies for sensors with native single measurements as RTD's.
        /// They can be measured several times per cycle
        /// </summary>
        [GloballyLimitedRange(0, 25, 25)]
        public int? MeasurementsPerCycle { get; set; }
        
       
    
        #endregion

        #region DataSheetValues

        
        /// <summary>
        /// No initializer, so an unset value is Temperature (0), not Undefined. The
        /// MeasurementTypeUndefined check fires only for an explicit Undefined, and the
        /// thermocouple check treats an unset type as Temperature.
        /// </summary>
        public MeasurementTypes MeasurementType { get; set; }

        /// <summary>
        /// Read only by the thermocouple check, where null counts as an undefined compensation
        /// channel.
        /// </summary>
        public CompensationChannel CompensationChannel { get; set; }
        /// <summary>
        /// Required for an enabled measurement: null makes Validate return a single
        /// InvalidSensorInformation element.
        /// </summary>
        public BrimeriaSensor Sensor { get; set; }

        public float? MeasurementMaxValue { get; set; }
        public float? MeasurementMinValue { get; set; }

        /// <summary>
        /// PGA.
        /// Internal Gain which enables a chip to measure small signals.
        /// </summary>
        [AllowUndefined] public Gains Gain { get; set; }

        [AllowUndefined] public ExcitationCurrents ExcitationCurrent { get; set; }

        /// <summary>
        /// DataRate
        /// </summary>
        public SFValues SF { get; set; }
        /// <summary>
        /// Milivolts or any other value
        /// </summary>
        public Units MeasurementUnit { get; set; }
        #endregion

        #region Optional Enhancements

        /// <summary>
        /// No initializer, so an unset value is Disabled (0); the BufferBypassUndefined check fires
        /// only when Undefined is set explicitly.
        /// </summary>
        [AllowUndefined] public BufferBypassValues BufferBypass { get; set; }

        #endregion

        
       
        public SingleLookupTable LookupTable {get;set;}
        
        /// <summary>
        /// A non-null value exempts the measurement from the undefined-Gain check in Validate.
        /// </summary>
        public DigitalInterface DigitalInterface {get;set;}

        /// <summary>
        /// Each check appends its own element, so several problems are reported together; only a
        /// missing sensor stops early.
        /// </summary>
        public override BrimeriaValidationResult Validate()
        {
            var validateElement = new BrimeriaValidationResult();

            if(MeasurementEnabled)
            {
               if(Sensor==null)
               {
                   validateElement.Elements.Add(new BrimeriaValidationElement {
                      Code = BrimeriaValidationCodes.InvalidSensorInformation,
                      ValidationMessage = $"Missing Sensor information in Channel {ChannelAssignment}"
                   });

                   // Returning here keeps the later checks, and PerformTemperatureValidations,
                   // from reading a null Sensor.
                   return validateElement;
               }


               // Replaces the empty result with the sensor's own result, so the findings below are
               // appended after any sensor findings in the same list.
               validateElement = Sensor.Validate();

                // Gain has no initializer, so an unset Gain is x1 (0) and passes. Only an explicit
                // Undefined on a measurement without a DigitalInterface is reported. The
                // non-short-circuit & evaluates both sides, which has no side effect here.
                if (Gain== Gains.Undefined & DigitalInterface == null)
                {
                    validateElement.Elements.Add(new BrimeriaValidationElement
                    {
                        Code = BrimeriaValidationCodes.AnalogSensorWithUndefinedGain,
                        ValidationMessage = $"An analog sensor cannot have Undefined Gain {ChannelAssignment}",
                        PropertyName = nameof(MeasurementConfiguration.Gain)
                    });
                }

                if (FilterType== FilterTypes.Undefined)
                {
                    // The filter is mandatory only on the two analog channels; other channels may
                    // keep Undefined.
                    if (ChannelAssignment == Channels.Analog1 || ChannelAssignment == Channels.Analog2) { 
                        validateElement.Elements.Add(new BrimeriaValidationElement
                        {
                            Code = BrimeriaValidationCodes.AnalogSensorWithUndefinedFilterType,
                            ValidationMessage = $"An analog sensor cannot have Undefined FilterType {ChannelAssignment}",
                            PropertyName = nameof(MeasurementConfiguration.FilterType)
                        });
                    }
                }

                if(MeasurementType==MeasurementTypes.Undefined)
                {
                    validateElement.Elements.Add(new BrimeriaValidationElement {
                            Code = BrimeriaValidationCodes.MeasurementTypeUndefined,
                            ValidationMessage = $"Measurement Type Undefined in Channel {ChannelAssignment}",
                            PropertyName = nameof(MeasurementConfiguration.MeasurementType)
                        });
                }

                if (BufferBypass == BufferBypassValues.Undefined)
                {
                    // Same channel rule as the filter check: only Analog1 and Analog2 must define
                    // BufferBypass.
                    if (ChannelAssignment == Channels.Analog1 || ChannelAssignment == Channels.Analog2) { 
                        validateElement.Elements.Add(new BrimeriaValidationElement
                        {
                            Code = BrimeriaValidationCodes.BufferBypassUndefined,
                            ValidationMessage = $"BufferBypass Undefined in Channel {ChannelAssignment}. It is mandatory for Analog channels",
                            PropertyName = nameof(MeasurementConfiguration.BufferBypass)
                        });
                    }
                }

               // MeasurementsPerCycle is nullable, and null <= 0 is false, so an unset count
               // passes while 0 or a negative count is reported. The 0 to 25 attribute range is
               // not applied here, so e.g. 30 passes this check.
               if(MeasurementsPerCycle<=0)
               {
                     validateElement.Elements.Add(new BrimeriaValidationElement {
                            Code = BrimeriaValidationCodes.WrongMeasurementsPerCycle,
                            ValidationMessage = $"Measurement {ChannelAssignment} has an invalid number of measurements per cycle: {MeasurementsPerCycle}",
                            PropertyName = nameof(MeasurementConfiguration.MeasurementsPerCycle)
                     });
               }



               // Runs last and adds to the same result; Sensor is known non-null here because of
               // the early return above.
               PerformTemperatureValidations(validateElement);
            } //Disabled Measurement

            // A disabled measurement reaches here with an empty result, whose IsValid is true.
            return validateElement;
          
        }

        /// <summary>
        /// Checks only a Temperature measurement with a Thermocouple sensor. Such a measurement needs a
        /// compensation channel whose Channel and ChannelInterface are both defined.
        /// </summary>
        private void PerformTemperatureValidations(BrimeriaValidationResult result)
        {
            
          
            if (MeasurementType == MeasurementTypes.Temperature)            
            {
                if (Sensor.SensorType == SensorTypes.Thermocouple)
                {
                    // The null test comes first, so the short-circuit || never reads Channel from
                    // a null CompensationChannel. Any of the three conditions adds the same single
                    // error.
                    if (CompensationChannel == null || 
                        CompensationChannel.Channel == Channels.Undefined ||
                        CompensationChannel.ChannelInterface == ChannelInterfaces.Undefined)
                    {
                        result.Elements.Add(new BrimeriaValidationElement {
                            Code = BrimeriaValidationCodes.ThermocoupleInformationError,
                            ValidationMessage = $"A Thermocouple has an Undefined Compensation channel in Channel {ChannelAssignment}",
                            PropertyName = nameof(MeasurementConfiguration.CompensationChannel)
                    });
                    }
                }
            }
        }
    }
}
