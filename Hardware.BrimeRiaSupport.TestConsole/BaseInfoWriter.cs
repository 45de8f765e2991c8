/*
 * Writes text through two abstract sinks while temporarily setting the console foreground colour
 * from a per-type map, and renders any object's readable properties as an indented tree using
 * reflection. Each public Write or WriteLine overload wraps the subclass's WriteAction or
 * WriteLineAction in WriteInColor, which puts the previous colour back afterwards. DisplayAsText
 * recurses through nested objects and list items while sharing one StringBuilder, and only the
 * outermost call prints the result. The class also reads console input and offers a numbered
 * selection prompt that returns an index or -1. Static helpers format lists of settings, with
 * nullable types shown by their underlying type.
 */
using Hardware.BrimeRiaSupport.Api.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using static Hardware.BrimeRiaSupport.TestConsole.BaseInfoWriter;

namespace Hardware.BrimeRiaSupport.TestConsole
{
    public abstract class BaseInfoWriter
    {
        public enum TextTypes
        {
            None,
            Normal,
            Debug,
            Info,
            Settings,
            Invalid,
            Error
        }

        /// <summary>
        /// Each TextTypes value needs an entry here, because WriteInColor indexes the map directly
        /// and a missing key would throw KeyNotFoundException.
        /// </summary>
        private Dictionary<TextTypes, ConsoleColor> _colourMap = new Dictionary<TextTypes, ConsoleColor>()
        {
            { TextTypes.None,       ConsoleColor.Gray },
            { TextTypes.Normal,     ConsoleColor.Gray },
            { TextTypes.Debug,      ConsoleColor.DarkGray },
            { TextTypes.Info,       ConsoleColor.White },
            { TextTypes.Settings,   ConsoleColor.Green },
            { TextTypes.Invalid,    ConsoleColor.DarkYellow },
            { TextTypes.Error,      ConsoleColor.Cyan },
        };

        public abstract void WriteLineAction(string message);
        public abstract void WriteAction(string message);

        public void WriteLine(TextTypes type, string message = null)
        {
            WriteInColor(type, () => WriteLineAction(message));
        }

        public void WriteLine(string message = null)
        {
            WriteInColor(TextTypes.Normal, () => WriteLineAction(message));
        }

        public void Write(TextTypes type, string message = null)
        {
            WriteInColor(type, () => WriteAction(message));
        }

        public void Write(string message = null)
        {
            WriteInColor(TextTypes.Normal, () => WriteAction(message));
        }

        /// <summary>
        /// The colour is set on Console even when a subclass writes somewhere else, such as a file.
        /// </summary>
        private void WriteInColor(TextTypes type, Action writeOperation)
        {
            var originalColour = Console.ForegroundColor;

            Console.ForegroundColor = _colourMap[type];

            writeOperation();

            Console.ForegroundColor = originalColour;
        }

        /// <summary>
        /// Pass only obj from outside; recursive calls pass a higher nestingLevel and the shared
        /// builder, so all output is appended to one text.
        /// </summary>
        public void DisplayAsText(object obj, int nestingLevel = 0, StringBuilder sb = null)
        {
            if (obj == null)
            {
                return;
            }

            // Indent is 2*level+2 spaces: level 0 gives 2 and level 2 gives 6. Recursion adds 2 to
            // the level, so each nested tier moves 4 spaces further in.
            var spaces = "".PadRight((2 * nestingLevel) + 2);
            var type = obj.GetType();

            // List items that are numbers, structs or strings land here and are written as one
            // indented line.
            if (type.IsValueType || type == typeof(string))
            {
                sb.AppendLine(" " + spaces + " " + obj.ToString());
                return;
            }

            var maxPropWidth = 0;
            var properties = new List<PropertyInfo>();

            // Indexers, such as a dictionary's, take arguments and are left out.
            foreach (var pi in type.GetProperties())
            {
                if (pi.CanRead && pi.GetIndexParameters().Length == 0)
                {
                    properties.Add(pi);
                    if (pi.Name.Length > maxPropWidth)
                    {
                        maxPropWidth = pi.Name.Length;
                    }
                }
            }

            if (sb == null)
            {
                sb = new StringBuilder();
            }

            if (nestingLevel == 0)
            {
                sb.AppendLine(spaces + " Object: " + type.Name);
            }

            foreach (var pi in properties)
            {
                // Names are padded to the longest one so the colons line up; with "Id" and "Name",
                // "Id" becomes "Id  ".
                var name = pi.Name.PadRight(maxPropWidth, ' ');
                var value = pi.GetValue(obj, null);
                var valueUnderlyingType = value?.GetType();

                // The runtime type is checked as well as the declared type, so an object-typed
                // property holding an int prints inline. A null reference value falls to the else
                // branch, prints its type name, and the recursive call returns at once.
                if (pi.PropertyType.IsValueType || pi.PropertyType == typeof(string) ||
                    (valueUnderlyingType != null && (valueUnderlyingType.IsValueType || valueUnderlyingType == typeof(string))))
                {
                    sb.AppendLine(string.Format("{0}  + {1} : {2}", spaces, name, value));
                }
                else
                {
                    // Only IList values are listed item by item; other collections are walked as
                    // ordinary objects.
                    var list = value as System.Collections.IList;
                    if (list != null)
                    {
                        sb.AppendLine($"{spaces}  + {name} : {pi.PropertyType.Name}  (count: {list.Count})");

                        var itemPos = 0;
                        foreach (var item in list)
                        {
                            sb.AppendLine($"{spaces}   > {name}[{itemPos}]");
                            DisplayAsText(item, nestingLevel + 2, sb);
                            itemPos++;
                        }
                    }
                    else
                    {
                        sb.AppendLine(spaces + "  + " + name + " : " + pi.PropertyType.Name);
                        DisplayAsText(value, nestingLevel + 2, sb);
                    }
                }
            }

            // Nested calls stop here, so the whole tree is written once, in Info colour, by the
            // top-level call.
            if (nestingLevel > 0)
            {
                return;
            }

            sb.AppendLine();

            WriteLine(TextTypes.Info, sb.ToString());
        }

        /// <summary>
        /// Returns the pressed key as a string, or null without waiting when the process is not
        /// interactive.
        /// </summary>
        public string WaitOnKeyIfUserInteractive()
        {
            if (Environment.UserInteractive)
            {
                return Console.ReadKey().KeyChar.ToString();
            }

            return null;
        }

        public string ReadLine()
        {
            // Null at end of input stays null instead of being trimmed.
            return Console.ReadLine()?.Trim();
        }

        public string ReadLine(string message)
        {
            Write(message);

            return ReadLine();
        }

        public int GetUserSelection(string message, IList<string> items)
        {
            // null cannot convert to TextTypes, so this calls the string overload and writes a
            // blank line.
            WriteLine(null);
            WriteLine(message);
            WriteLine("".PadRight(message.Length, '='));

            // Index width comes from the count: with 12 items, "12" has 2 characters, so indices 0
            // to 11 are padded to 2.
            var maxSelectorWidth = items.Count.ToString().Length;

            for (var i = 0; i < items.Count; i++)
            {
                WriteLine(" " + i.ToString().PadRight(maxSelectorWidth, ' ') + " - " + items[i]);
            }

            var userResponse = ReadLine("Select an option: ");
            var selectedValue = 0;

            // Returns -1 both for text that is not a number and for an index outside the list, so
            // callers need to check for -1.
            if (!int.TryParse(userResponse, out selectedValue))
            {
                WriteLine(TextTypes.Invalid, $"Could not parse [{userResponse}] to an option index.");
                return -1;
            }

            if (selectedValue < 0 || selectedValue >= items.Count)
            {
                WriteLine($"[{selectedValue}] is not a selection.");
                return -1;
            }

            return selectedValue;
        }

        /// <summary>
        /// Pads each FirmwareID to the longest so the type names line up: "A" and "ABC" give "A
        /// (Int32)". Max throws InvalidOperationException on an empty list.
        /// </summary>
        protected static List<string> FormatSettings(List<SupportedSettingInfo> settingInfos)
        {
            var maxFirmwareWidth = settingInfos.Max(i => i.FirmwareID.Length);

            return settingInfos
                .Select(i => (i.FirmwareID.PadRight(maxFirmwareWidth, ' ') + " (" + GetTypeName(i.Type) + ")"))
                .ToList();
        }

        protected static string GetTypeName(Type type)
        {
            return GetWorkingType(type).Name;
        }

        /// <summary>
        /// For Nullable&lt;T&gt; returns T, so int? is reported as Int32; any other type is
        /// returned as is.
        /// </summary>
        protected static Type GetWorkingType(Type type)
        {
            var nullableType = Nullable.GetUnderlyingType(type);

            if (nullableType == null)
            {
                return type;
            }

            return nullableType;
        }
    }
}
