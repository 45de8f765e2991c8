using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using AnalogDevices.Csa.Evaluation;
using AnalogDevices.Csa.Exceptions;
using AnalogDevices.Csa.Hardware.Exceptions;
using Hardware.BrimeRiaSupport.Api.Models.Responses;

namespace Hardware.BrimeRiaSupport
{
    /// <summary>
    /// System information builder and supporting
    /// functions
    /// </summary>
    public sealed class BrimeRiaSystemInfoBuilder
    {
        /// <summary>
        /// Single shared instance; the repository set on it applies to all callers.
        /// </summary>
        private static BrimeRiaSystemInfoBuilder builder = new();

        /// <summary>
        /// Must be set through SetComponentRepo before either BuildSystemInfo overload runs, or
        /// they throw NullReferenceException.
        /// </summary>
        private IEvalComponentRepository repo;

        private static SimpleEvalSystemInfo empty = new(); // Empty, used when nothing is found

        private BrimeRiaSystemInfoBuilder()
        {
        }

        /// <summary>
        /// Gets the Empty Info object if required
        /// </summary>
        public static IEvalSystemInfo EmptyInfo
        {
            get { return empty; }
        }

        /// <summary>
        /// Allows overloads for the repository
        /// </summary>
        /// <param name="repoTgt">A new repository target to use in this class</param>
        public static void SetComponentRepo(IEvalComponentRepository repoTgt)
        {
            builder.repo = repoTgt;
        }

        /// <summary>
        /// Builds the system info.
        /// </summary>
        /// <returns>IEvalSystemInfo.</returns>
        /// <exception cref="Exception">Missing baseboard</exception>
        /// <exception cref="HardwareExceptionArgs"></exception>
        public static IEvalSystemInfo BuildSystemInfo()
        {
            List<IEvalComponent> components = new();
            List<EvalConnection> connections = new();
            var info = new SimpleEvalSystemInfo(components, connections);

            // Fails with a default BrimeRia hardware exception when the repository has no
            // component whose ID ends in NucleoControllerBoard (case-insensitive).
            var baseboardInfo = builder.repo.ComponentInfoCollection.FirstOrDefault(c => c.ComponentId.EndsWith("NucleoControllerBoard", StringComparison.OrdinalIgnoreCase));
            if (baseboardInfo == null)
                throw new Exception<HardwareExceptionArgs>(new BrimeRiaHardwareExceptionArgs());
            var baseboard = builder.repo.GetComponent(baseboardInfo.ComponentId);
            components.Add(baseboard);
            return info;
        }

        public static IEvalSystemInfo BuildSystemInfo(string hardwareId, DeviceInfoResponse deviceInfo, IEnumerable<object> quikEvalBoards, IEnumerable<object> otherBoards)
        {
            List<IEvalComponent> components = new();
            List<EvalConnection> connections = new();
            var info = new SimpleEvalSystemInfo(components, connections);

            // The case-sensitive substring match decides the layout: a NucleoControllerBoard
            // connected to a ProSwiftBoard through their first connectors.
            if (deviceInfo.Name.Contains("ProSwift"))
            {
                // This match is case-sensitive, unlike the parameterless overload; if nothing
                // matches, controllerBoardInfo is null and the next line throws.
                var controllerBoardInfo = builder.repo.ComponentInfoCollection.FirstOrDefault(c => c.ComponentId.EndsWith("NucleoControllerBoard"));
                var controllerBoard = builder.repo.GetComponent(controllerBoardInfo.ComponentId);
                var proSwift = builder.repo.GetComponent("ProSwiftBoard");

                components.Add(controllerBoard);
                components.Add(proSwift);
                connections.Add(new EvalConnection(controllerBoard.Connectors.First(), proSwift.Connectors.First()));
                return info;
            }
            else
            {
                // Any additional boards that are connected.
                components.Add(builder.repo.GetComponent("MySwiftBoard"));
            }

            return info;
        }
    }
}
