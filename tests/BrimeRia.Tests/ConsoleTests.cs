/*
 * Checks the console's command parser, a whole scripted run of Startup.Main and the text dump of
 * FileInfoWriter. Script.Run writes the given lines to a temporary script file, runs Main on it
 * and returns the text of the output file.
 */
using System.IO;
using Brimeria.Contracts;
using Hardware.BrimeRiaSupport.TestConsole;
using Xunit;

namespace BrimeRia.Tests
{
    /// <summary>
    /// The classes in the Startup collection run one after another, because they share the console
    /// program's port setting.
    /// </summary>
    [Collection("Startup")]
    public class ConsoleTests
    {
        [Theory]
        [InlineData("q", "Exit")]
        [InlineData("  EXIT ", "Exit")]
        [InlineData("Rss2", "ReadStreamMine")]
        [InlineData("flash", "RunFlashLed")]
        [InlineData("nonsense", "None")]
        [InlineData(null, "None")]
        public void ParserMapsAliasesIgnoringCaseAndPadding(string input, string expected)
        {
            // Aliases match regardless of case and surrounding spaces, and unknown text or null
            // parses to None.
            Assert.Equal(expected, new CommandParser().Parse(input).ToString());
        }

        [Fact]
        public void MainRunsAScriptIntoTheOutputFile()
        {
            // No board answers at this path, so ri must fail with the denied-port message while
            // the script still goes on to q.
            var output = Script.Run("sp /tmp/no-board-here", "bogus", "ri", "q");

            Assert.Contains("Port changed", output);
            Assert.Contains(" Port:      /tmp/no-board-here", output);
            Assert.Contains("That is not a command.", output);
            Assert.Contains("Access to the port '/tmp/no-board-here' is denied.", output);
            Assert.Contains("Running Command: Exit", output);
        }

        [Fact]
        public void DumpOfAnObjectWithADictionaryShowsItsProperties()
        {
            var path = Path.GetTempFileName();
            using (var writer = new FileInfoWriter(path))
            {
                // The file is read back only after the using block has disposed the writer.
                writer.DisplayAsText(new SensorDataDto { IsVBiasEnabled = true });
            }

            var output = File.ReadAllText(path);
            Assert.Contains("+ Properties", output);
            Assert.Contains("+ IsVBiasEnabled      : True", output);
        }
    }

    /// <summary>
    /// Runs the console program on a script file and returns what it wrote to its output file.
    /// </summary>
    internal static class Script
    {
        public static string Run(params string[] lines)
        {
            var script = Path.GetTempFileName();
            var output = Path.GetTempFileName();
            File.WriteAllLines(script, lines);
            // Main takes the script path first and the output path second.
            Startup.Main(new[] { script, output });
            return File.ReadAllText(output);
        }
    }
}
