/*
 * Response model pairing a sensor's name with its channel, converted from an integer at
 * construction.
 */
using Brimeria.Contracts.Enums;

namespace Hardware.BrimeRiaSupport.Api.Models.Responses
{
    public class ConnectedSensor
    {
        public ConnectedSensor(string name, int sensorChannel)
        {
            SensorName = name;
            // The cast keeps any int, even one matching no named Channels member.
            Channel = (Channels)sensorChannel;
        }

        public string SensorName { get;}
        public Channels Channel { get;private set; }
    }
}
