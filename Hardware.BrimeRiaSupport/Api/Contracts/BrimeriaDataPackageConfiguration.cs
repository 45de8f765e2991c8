/*
 * Framing constants for device messages: the zero-byte terminator, the 'A' byte that
 * FlashBoardHandler waits for after each flashing write, the comma between data fields, and fixed
 * section lengths. The byte properties convert these characters each time they are read, so ','
 * gives 44 and 'A' gives 65.
 */
using System;

namespace Hardware.BrimeRiaSupport.Api.Contracts
{
    public static class BrimeriaDataPackageConfiguration
    {
        public static readonly char DataTerminationCharacter = '\0';
        public static readonly char DataTerminationCharacterForFlash = 'A';
        public static readonly char DataSeparatorChar = ',';
        public const string NotApplicable = "N/A";

        public static byte DataTerminationValue => Convert.ToByte(DataTerminationCharacter);
        public static byte DataTerminationValueForFlash => Convert.ToByte(DataTerminationCharacterForFlash);
        public static byte DataSeparatorValue => Convert.ToByte(DataSeparatorChar);

        public static int HeaderLength => 4;
        public static int FooterLength => 4;
        public static int EncoderByteLength => 1;
        public static int TerminationCharactersLength => 2;
        public static int SampleReadingSize => 5;
    }
}
