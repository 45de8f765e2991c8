/*
 * Codes stamped on validation elements. BrimeriaValidationResult.IsValid counts any element whose
 * code is not Valid as a failure, so Undefined is a failure too.
 */
namespace Brimeria.Contracts
{
    public enum BrimeriaValidationCodes
    {
        Undefined = -1,
        /// <summary>
        /// There is not a problem
        /// </summary>
        Valid = 1,
        InvalidSensorInformation = 2,
        MeasurementTypeUndefined = 3,
        ThermocoupleInformationError = 4,
        UndefinedChannelAssigned = 5,
        MeasurementChannelIsNotUnique = 6,
        MeasurementCompensationIsWrong = 7,
        CouldntGenerateRawData = 8,
        WrongLookupTableOption = 9,
        WrongMeasurementsPerCycle = 10,
        SpecificMeasurementTypeValidations = 11,
        VBiasShouldBeDisabledForNonTc = 12,
        VBiasShouldBeEnabledForTc = 13,
        RtdCurveHasToBeSetForRtds = 14,
        AnalogSensorWithUndefinedGain = 15,
        AnalogSensorWithUndefinedFilterType = 16,
        ExcitationStateUndefined = 17,
        BufferBypassUndefined = 18,
        /// <summary>
        /// Given to every failure found by the DataAnnotations check in BrimeriaContractsBase.
        /// </summary>
        PropertyValueError = 19,
        AdjustmentGainMustBeNonZero = 20
    }
}
