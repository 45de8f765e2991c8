/*
 * Replays commands from a text file, one per line. The first space-separated word is parsed as the
 * command and the remaining words are kept as string params. The file is opened on first use and
 * opened again from the start after its end is reached, so the script repeats. Each command is
 * echoed through the writer.
 */
using System.Linq;
using System.IO;

namespace Hardware.BrimeRiaSupport.TestConsole
{
    internal class FileCommandManager : ICommandManager
    {
        private CommandParser _commandParser;
        private string _filePath;
        private StreamReader _fileReader;
        private BaseInfoWriter _writer;

        public FileCommandManager(CommandParser parser, string filePath, BaseInfoWriter writer)
        {
            _commandParser = parser;
            _filePath = filePath;
            _writer = writer;
        }

        public void Dispose()
        {
            if (_fileReader != null)
            {
                _fileReader.Dispose();
                _fileReader = null;
            }
        }

        public CommandInput GetNextCommand()
        {
            var result = new CommandInput();

            // Once the last line has been read, the reader is closed so the block below opens the
            // file again from its first line.
            if (_fileReader?.EndOfStream ?? false)
            {
                _fileReader.Close();
                _fileReader = null;
            }

            if (_fileReader == null)
            {
                _fileReader = new StreamReader(_filePath);
            }

            var words = _fileReader.ReadLine().Split(' ');

            if (words.Length > 0)
            {
                result.Command = _commandParser.Parse(words[0]);

                for (var i = 1; i < words.Length; i++)
                {
                    result.Params.Add(words[i]);
                }
            }

            // Each param is followed by ", ", so params a and b print as "a, b, ".
            _writer.WriteLine($"Running Command: {result.Command} with params {string.Join("", result.Params.Select(p => p.ToString() + ", "))}");

            return result;
        }
    }
}
