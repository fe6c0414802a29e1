using System;
using System.IO;
using System.Threading;

namespace Tests
{
    /// <summary>
    /// Helpers shared by the tests.
    /// </summary>
    public static class TestUtil
    {
        /// <summary>
        /// Reads a file that another writer keeps open until it holds the text, or 10 s pass.
        /// </summary>
        public static string WaitForFile(string path, string text)
        {
            string content = string.Empty;
            for (int i = 0; i < 100 && !content.Contains(text); i++)
            {
                Thread.Sleep(100);
                if (!File.Exists(path))
                {
                    continue;
                }
                using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (var reader = new StreamReader(stream))
                {
                    content = reader.ReadToEnd();
                }
            }
            return content;
        }
    }
}
