// Stand-in for the maker's evaluation framework, the host program that loads the BrimeRia
// controller plug-in. It is not that framework: it holds only the types and members that the
// plug-in and the example host call, each doing the plain thing its name says.
using System;
using System.Collections.Generic;

namespace AnalogDevices.Csa
{
    /// <summary>
    /// Helpers the plug-in calls as extension methods.
    /// </summary>
    public static class CsaExtensions
    {
        /// <summary>
        /// Compares two strings ordinally, ignoring case when asked to.
        /// </summary>
        public static bool EqualsOrdinal(this string value, string other, bool ignoreCase = false)
        {
            return string.Equals(value, other, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);
        }

        /// <summary>
        /// Throws an ArgumentNullException naming the argument when the value is null.
        /// </summary>
        public static void AssertNotNull(this object value, string name)
        {
            if (value == null)
            {
                throw new ArgumentNullException(name);
            }
        }

        /// <summary>
        /// Invokes the handler with these arguments when there is one.
        /// </summary>
        public static void Raise<TArgs>(this TArgs args, object sender, ref EventHandler<TArgs> handler)
            where TArgs : EventArgs
        {
            handler?.Invoke(sender, args);
        }

        /// <summary>
        /// Invokes the handler with these arguments when there is one.
        /// </summary>
        public static void Raise(this EventArgs args, object sender, ref EventHandler handler)
        {
            handler?.Invoke(sender, args);
        }
    }
}

namespace AnalogDevices.Csa.Exceptions
{
    /// <summary>
    /// An exception that carries a typed description of what failed.
    /// </summary>
    public class Exception<TArgs> : Exception
    {
        public Exception(TArgs args, string message = null, Exception innerException = null)
            : base(message ?? typeof(TArgs).Name, innerException)
        {
            this.Args = args;
        }

        public TArgs Args { get; }
    }
}

namespace AnalogDevices.Csa.Logging
{
    /// <summary>
    /// Writes to the .NET trace listeners.
    /// </summary>
    public static class TraceLogger
    {
        public static void WriteLine(string format, params object[] args)
        {
            System.Diagnostics.Trace.WriteLine(args != null && args.Length > 0 ? string.Format(format, args) : format);
        }
    }
}

namespace AnalogDevices.Csa.Transactions
{
    /// <summary>
    /// Routes transactions between the host and its controllers.
    /// </summary>
    public interface ITransactionBroker
    {
    }

    public class TransactionBroker : ITransactionBroker
    {
    }

    /// <summary>
    /// A transaction's outcome.
    /// </summary>
    public interface ITransactionResult<T>
    {
        T Result { get; }
    }

    /// <summary>
    /// Names the context under which the host finds a handler.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ContextNameAttribute : Attribute
    {
        public ContextNameAttribute(string name)
        {
            this.Name = name;
        }

        public ContextNameAttribute(Type contract) : this(contract.FullName)
        {
        }

        public string Name { get; }
    }

    /// <summary>
    /// Marks a handler property as an input of a scripted transaction.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class TransactionPropertiesAttribute : Attribute
    {
        public bool IsScriptable { get; set; }

        public int ScriptOrder { get; set; }
    }
}

namespace AnalogDevices.Csa.Dialogs
{
    /// <summary>
    /// The host's message boxes.
    /// </summary>
    public interface IMessageBoxService
    {
    }

    public class MessageBoxService : IMessageBoxService
    {
    }
}

namespace AnalogDevices.Csa.Settings
{
    /// <summary>
    /// One group of settings held by the settings manager.
    /// </summary>
    public interface ISettingsProvider
    {
    }
}

namespace AnalogDevices.Csa.Config
{
    /// <summary>
    /// Holds the host's settings providers.
    /// </summary>
    public class ConfigurationSettingsManager
    {
        public List<AnalogDevices.Csa.Settings.ISettingsProvider> Providers { get; } = new List<AnalogDevices.Csa.Settings.ISettingsProvider>();
    }
}
