/*
 * Writes output to a text file, by default output.txt in the working directory, which the
 * StreamWriter overwrites. Dispose closes the writer and so flushes text still buffered in it.
 */
using System;

namespace Hardware.BrimeRiaSupport.TestConsole
{
    public class FileInfoWriter : BaseInfoWriter, IDisposable
    {
        private System.IO.StreamWriter _writer;

        public FileInfoWriter(string path="./output.txt")
        {
            _writer = new System.IO.StreamWriter(path);
        }

        public override void WriteAction(string message)
        {
            _writer.Write(message);
        }

        public override void WriteLineAction(string message)
        {
            _writer.WriteLine(message);
        }

        public void Dispose()
        {
            _writer.Close();
        }
    }
}
