using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using AnalogDevices.Csa.Exceptions;
using AnalogDevices.Csa.Hardware.Exceptions;

namespace Hardware.BrimeRiaSupport.Helpers
{
    /// <summary>
    /// A utility class for validating arguments.
    /// </summary>
    public static class Throw
    {

        /// <summary>
        /// Throws an <see cref="ArgumentNullException"/> if the argument represented as an expression is null;.
        /// </summary>
        public static void IfArgNull<T>(Expression<Func<T>> arg)
        {
            IfArgNull(arg, value => value == null);
        }

        /// <summary>
        /// Throws an <see cref="ArgumentNullException"/> if the argument represented as an expression is null, or consists only of empty space;;.
        /// </summary>
        public static void IfArgNullOrWhitespace(Expression<Func<string>> arg)
        {
            // A whitespace-only string is reported as ArgumentNullException, not
            // ArgumentException.
            IfArgNull(arg, value => string.IsNullOrWhiteSpace(value));
        }

        /// <summary>
        /// Throws an <see cref="ArgumentNullException"/> if the argument represented as an expression is null, or the count of the <see cref="IEnumerable{T}"/> is less than 1.
        /// </summary>
        public static void IfArgNullOrEmpty<T>(Expression<Func<IEnumerable<T>>> arg)
        {
            // Count() enumerates the whole sequence, so a lazy or single-use sequence is consumed
            // by this check.
            IfArgNull<IEnumerable<T>>(arg, value => value == null || value.Count() < 1);
        }

        /// <summary>
        /// Throws a protocol exception with the specified message.
        /// </summary>
        public static void ProtocolException(string message, params object[] args)
        {
            ApplyFormat(ref message, args);
            throw new Exception<ProtocolExceptionArgs>(new ProtocolExceptionArgs(), message);
        }

        /// <summary>
        /// Throws an exception of type TException with the specified message.
        /// </summary>
        public static void A<TException>(string message = null, params object[] args) where TException : System.Exception
        {
            ApplyFormat(ref message, args);
            // TException needs a public constructor taking one string, or Activator throws
            // MissingMethodException instead.
            throw (System.Exception)Activator.CreateInstance(typeof(TException), message);
        }



        /// <summary>
        /// Throws an <see cref="ArgumentException"/> containing the message and variable name if the given expression is true.
        /// </summary>
        public static void IfArg<T>(Expression<Func<T>> arg, Func<T, bool> throwIfTrue, string message = null, params object[] args)
        {
            ApplyFormat(ref message, args);
            If(arg, throwIfTrue, argName => { throw new ArgumentException(message, argName); }, false);
        }



        private static void IfArgNull<T>(Expression<Func<T>> arg, Func<T, bool> throwIfTrue)
        {
            If(arg, throwIfTrue, argName => { throw new ArgumentNullException(argName); });
        }

        private static void If<T>(Expression<Func<T>> arg, Func<T, bool> throwIfTrue, Action<string> throwException, bool nullCheck = true)
        {
            // The name is resolved before the value is evaluated, so a malformed expression throws
            // before any check runs.
            var name = GetVariableName(arg, nullCheck);
            // The expression is compiled on every call, which costs far more than a direct null
            // test.
            var value = arg.Compile().Invoke();

            if (throwIfTrue(value))
            {
                throwException(name);
            }
        }

        private static void ApplyFormat(ref string message, params object[] args)
        {
            // Formatting happens only when args are supplied, so braces in a message with no args
            // are left as written.
            if (args != null && args.Length != 0)
                message = string.Format(message, args);
        }

        private static string GetVariableName<T>(Expression<Func<T>> exp, bool nullCheck)
        {
            if (exp == null)
                throw new ArgumentNullException(nameof(exp), "There is no expression with which to test the object's value.");

            // Only a captured variable or member, as in () => obj, is accepted; a constant or
            // method call throws.
            var body = exp.Body as MemberExpression;

            if (body == null)
                throw new ArgumentException("Unable to retrieve the name of the object being tested.", nameof(exp));

            var brimeriaName = body.Member.Name;

            var type = typeof(T);
            // For a null check, a non-nullable value type is rejected because the check on it would
            // never be true.
            if (nullCheck && type.IsValueType && Nullable.GetUnderlyingType(type) == null)
                throw new ArgumentException($"[{brimeriaName}] is not nullable.", brimeriaName);

            return brimeriaName;
        }
    }
}
