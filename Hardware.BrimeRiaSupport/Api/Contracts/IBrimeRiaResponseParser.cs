/*
 * Turns raw reply bytes into string segments, status values, command codes and floats.
 */
using System.Collections.Generic;

namespace Hardware.BrimeRiaSupport.Api.Contracts
{
    public interface IBrimeRiaResponseParser
    {
        List<string> ParseSegments(byte[] data);
        BrimeriaStatusResponse ParseStatusResponse(byte statusByte);
        string ParseCommandCode(byte commandCodeByte);
        float ParseFloat(string floatValue);
    }
}
