using System;
using System.IO;

namespace GazeYouTubePlayer.Tests
{
    /// <summary>
    /// A test class whose every test gets its own empty temporary folder
    /// </summary>
    public abstract class TempDirectoryTest : IDisposable
    {
        protected readonly string Dir = Path.Combine(Path.GetTempPath(), "gyp-tests-" + Guid.NewGuid().ToString("N"));

        protected TempDirectoryTest()
        {
            Directory.CreateDirectory(Dir);
        }

        /// <summary>
        /// Writes the lines (ending each with "\n") to a file in the folder and returns its path
        /// </summary>
        protected string WriteFile(string name, params string[] lines)
        {
            string path = Path.Combine(Dir, name);
            File.WriteAllText(path, string.Join("\n", lines) + "\n");
            return path;
        }

        public void Dispose()
        {
            Directory.Delete(Dir, true);
        }
    }
}
