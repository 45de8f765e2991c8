/*
 * Reads framed responses from the pipe and turns them into typed response objects. ReadBase drives
 * the flow: it reads byte runs up to the termination byte and COB-decodes each one. It then checks
 * length, status and CRC, cuts out the payload and collects one Packet per frame until a frame
 * reports no packets left. The first packet's status becomes the status of the whole response, and
 * subclasses build Read on top of ReadBase, adding their own payload parsing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Hardware.BrimeRiaSupport.Api.Contracts;
using Hardware.BrimeRiaSupport.Api.Models.Responses;
using Hardware.BrimeRiaSupport.Helpers;
using JetBrains.Annotations;

namespace Hardware.BrimeRiaSupport.Api.Domain.ResponseReaders
{
    public abstract class BaseResponseReader<TResponse> : IBrimeRiaResponseReader<TResponse>
        where TResponse : class, IBrimeRiaResponse
    {
        public BaseResponseReader([NotNull] IBrimeRiaLogger logger, [NotNull] IBrimeRiaResponseParser parser, [NotNull] IBrimeRiaPipe pipe)
        {
            Throw.IfArgNull(() => logger);
            Throw.IfArgNull(() => parser);
            Throw.IfArgNull(() => pipe);

            Logger = logger;
            Parser = parser;
            Pipe = pipe;
        }

        protected IBrimeRiaResponseParser Parser { get; }

        protected IBrimeRiaPipe Pipe { get; }

        protected IBrimeRiaLogger Logger { get; }

        public abstract IBrimeRiaResponse Read(IBrimeRiaRequest request = null);

        /// <summary>
        /// Throws FormatException unless the last byte is the termination byte; the data first
        /// passes the null-or-empty guard.
        /// </summary>
        protected void CheckTerminatingChar(byte[] data)
        {
            Throw.IfArgNullOrEmpty(() => data);

            if (data[data.Length - 1] != BrimeriaDataPackageConfiguration.DataTerminationValue)
            {
                Throw.A<FormatException>("Received BrimeRia stream does not have a data terminator character.");
            }
        }

        protected byte[] ReadToTerminationCharacter()
        {
            Logger.Trace("Reading bytes from pipe until termination character...");

            byte[] response = Pipe.ReadTo(new byte[] { BrimeriaDataPackageConfiguration.DataTerminationValue });

            // A null from the pipe is turned into an empty array, so callers can always check
            // Length.
            if (response == null)
            {
                response = new byte[0];
            }

            Logger.Trace("Raw pipe read complete.");
            return response;
        }

        protected TResponse ReadBase()
        {
            List<Packet> listOfResponses = new List<Packet>();
            int packetsLeft = 0;
            do
            {
                byte[] data = null;
                Logger.Debug("Getting and parsing response data...");
                byte[] cob;
                // Runs shorter than 9 bytes, such as a bare terminator, are dropped and the read
                // repeats; there is no retry limit here.
                do
                {
                    cob = ReadToTerminationCharacter();
                } while (cob.Length < 9); // ignore empty packets
                data = COBEncoder.DecodeCOB(cob);

                // Byte 3 of the decoded frame counts the frames still to come. It is read before
                // validation, but a failing check below throws and drops every packet collected so
                // far.
                packetsLeft = ExtractPacketsLeft(data);
                ValidateResponse(data);

                byte[] payload = ExtractPayload(data);
                Packet packet = new Packet()
                {
                    Payload = payload,
                    StatusResponse = Parser.ParseStatusResponse(data[1]),
                    CommandCode = Parser.ParseCommandCode(data[2])
                };

                listOfResponses.Add(packet);
            } while (packetsLeft > 0);

            var statusResponse = listOfResponses.FirstOrDefault() != null ? listOfResponses.FirstOrDefault().StatusResponse : 
                new BrimeriaStatusResponse(BrimeRiaStatusCodes.ERROR_UNDEFINED);
            // The response type needs a public constructor that takes the status response, or
            // Activator throws.
            var brimeRiaResponse = (TResponse)Activator.CreateInstance(typeof(TResponse), new object[] { statusResponse });
            brimeRiaResponse.Packets.AddRange(listOfResponses);
            return brimeRiaResponse;
        }

        private int ExtractPacketsLeft(byte[] data)
        {
            if (data == null || data.Length == 0)
            {
                return 0;
            }
            return data[3];
        }

        private byte[] ExtractPayload(byte[] data)
        {
            // The payload is whatever lies between header and footer; a frame with nothing between
            // them yields a null payload, not an empty array.
            int payloadLength = data.Length - BrimeriaDataPackageConfiguration.HeaderLength - BrimeriaDataPackageConfiguration.FooterLength;
            if (payloadLength == 0)
            {
                return null;
            }
            byte[] payload = new byte[payloadLength];
            Array.Copy(data, BrimeriaDataPackageConfiguration.HeaderLength, payload, 0, payloadLength);
            return payload;
        }

        private void ValidateResponse(byte[] data)
        {
            int length = ValidateLength(data);
            ValidateStatus(data);
            ValidateCRC(data, length);
        }

        private void ValidateCRC(byte[] data, int length)
        {
            // The CRC covers every byte before the footer, and the two stored CRC bytes sit fourth
            // and third from the end: in a 12-byte frame, indices 8 and 9.
            int dataLengthToBeValidated = length - BrimeriaDataPackageConfiguration.FooterLength;
            byte[] operationalData = new byte[dataLengthToBeValidated];
            Array.Copy(data, 0, operationalData, 0, dataLengthToBeValidated);
            byte[] checksumBytes = Crc16Algorithm.ComputeChecksumBytes(operationalData);
            byte[] crcBytes = new byte[] { data[data.Length - 4], data[data.Length - 3] };
            if (checksumBytes[0] != crcBytes[0] || checksumBytes[1] != crcBytes[1])
            {
                throw new PacketValidationException("CRC calculation not corresponding with the original CRC");
            }
        }

        private int ValidateLength(byte[] data)
        {
            // Byte 0 must equal the decoded frame's total length, for example 12 for a 12-byte
            // frame; being a single byte, it limits frames to 255 bytes.
            byte lengthByte = data[0];
            //Length byte represents the length of the package
            if (data.Length != lengthByte)
            {
                throw new PacketValidationException("Invalid Package data information. Length byte not corresponding with actual array length");
            }
            return lengthByte;
        }

        private void ValidateStatus(byte[] data)
        {
            // The parsed status is discarded here; the same byte is parsed again when the Packet
            // is built.
            byte statusByte = data[1];
            Parser.ParseStatusResponse(statusByte);
        }

    }
}
