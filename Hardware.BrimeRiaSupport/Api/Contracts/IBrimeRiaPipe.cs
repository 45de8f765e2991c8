/*
 * Serial link to the device: open, write a request, read a byte count or up to a byte sequence,
 * then close. Handlers open it before writing and close it in finally.
 */
using Hardware.BrimeRiaSupport.Api.Models;
using System.IO.Ports;

namespace Hardware.BrimeRiaSupport.Api.Contracts
{
    public interface IBrimeRiaPipe
    {
        void Write(IBrimeRiaRequest request);
        SerialPort Port { get; }
        byte[] Read(int count);
        byte[] ReadTo(byte[] value);
        void TryOpen(bool useLongTimeout = false);
        void TryClose();
        BrimeRiaPipeSettings Settings { get; }
    }
}
