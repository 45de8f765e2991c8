/*
 * Finds the SensorDataAttribute for a channel by reading it from the PluginChannels member with
 * the same numeric value, and caches each result per channel so the reflection runs once per
 * value.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using Hardware.BrimeRiaSupport.Api.Contracts;
using Hardware.BrimeRiaSupport.Api.Domain.Attributes;
using Brimeria.Contracts.Enums;

namespace Hardware.BrimeRiaSupport.Helpers
{
    public static class SensorExtensions
    {
        private static readonly ConcurrentDictionary<Channels, SensorDataAttribute> _sensorData = new ConcurrentDictionary<Channels, SensorDataAttribute>();

        public static SensorDataAttribute GetData(this Channels sensorID)
        {
            // The enum cast keeps the underlying number, so the attribute comes from whichever
            // PluginChannels member shares that number.
            var pluginChannel = (PluginChannels)sensorID;
            return _sensorData
                .GetOrAdd(sensorID, s =>
                {
                    var @channel = pluginChannel.GetMemberAttributes<SensorDataAttribute, PluginChannels>().FirstOrDefault();

                    if(@channel != null)
                        return @channel;

                    // Throwing inside the factory adds nothing to the cache, so a channel without
                    // the attribute throws again on every call.
                    throw new InvalidOperationException($"There is no [{nameof(SensorDataAttribute)}] attribute on [{nameof(Channels)}.{sensorID}].");
                });
        }
    }
}
