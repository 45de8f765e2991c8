using Brimeria.Contracts.Enums;

namespace Brimeria.Contracts
{
    /// <summary>
    /// A non-null instance marks a configuration as digital, which exempts it from the
    /// undefined-gain check.
    /// </summary>
    public  class DigitalInterface
    {
        /// <summary>
        /// Is possible to define a master like the MC used for tests.
        /// SO he can do the request to the others.
        /// For the moment all the messages has to be sent to the OBC
        /// </summary>
        
        
        public char? SensorDeviceAddress{ get; set; }
          
    }
}
