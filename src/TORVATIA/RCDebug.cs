using System;
using System.IO;
using System.Text;

namespace TORVATIA
{
    /// <summary>
    /// Keeps the game's log in a file as well: everything written to the console goes to LogPath too.
    /// </summary>
    public static class RCDebug
    {
        public static readonly string LogPath = Path.Combine(Path.GetTempPath(), "game_log.txt");

        private static TextWriter fileWriter;

        /// <summary>
        /// Starts the log file of this run; later calls keep the writer already started.
        /// </summary>
        public static void StartLogWriter()
        {
            if (fileWriter != null) return;
            fileWriter = new StreamWriter(new FileStream(LogPath, FileMode.Create, FileAccess.Write, FileShare.ReadWrite)) { AutoFlush = true };
            Console.SetOut(TextWriter.Synchronized(new LogWriter(Console.Out, fileWriter)));
        }

        private class LogWriter : TextWriter
        {
            private readonly TextWriter console;
            private readonly TextWriter file;

            public LogWriter(TextWriter console, TextWriter file)
            {
                this.console = console;
                this.file = file;
            }

            public override Encoding Encoding
            {
                get { return console.Encoding; }
            }

            public override void Write(char value)
            {
                console.Write(value);
                file.Write(value);
            }

            public override void Write(string value)
            {
                console.Write(value);
                file.Write(value);
            }
        }
    }
}
