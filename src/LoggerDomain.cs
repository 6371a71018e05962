/*
 * Appends lines to, and reads lines from, named text files in the user's ApplicationData folder,
 * serializing access through one static lock. Errors are swallowed. Reading trims large files.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace FreeSEO
{
 class LoggerDomain
    {
        /// <summary>
        /// A C# lock is reentrant on the same thread, so the nested lock in ReadLines does not
        /// block.
        /// </summary>
        private static readonly object locker = new object();


        public static void WriteLine(string fullFileName, string dataLine)
        {
            try
            {
                // Write the Data to a text file.
                lock (locker)
                {
                    // Append mode creates the file if it does not exist.
                    using (StreamWriter w = new StreamWriter(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\" + fullFileName, true))
                    {
                        w.WriteLine(dataLine);
                    }
                }

            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Returns null if the file is missing or unreadable.
        /// </summary>
        public static String[] ReadLines(string fullFileName)
        {
            string[] lines = null;
            try
            {

                lock (locker)
                {
                    lines = System.IO.File.ReadAllLines(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\" + fullFileName);

                    // At 500 or more lines it drops the oldest 400 and rewrites the file. For
                    // example, 520 lines leave the last 120, which are returned.
                    if (lines.Length >= 500)
                    {
                        string[] newArray = new string[lines.Length - 400];
                        Array.Copy(lines, 400, newArray, 0, lines.Length - 400);

                        try
                        {
                            // The file is deleted and then rewritten. If this fails, the untrimmed
                            // lines are returned.
                            System.IO.File.Delete(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\" + fullFileName);

                            using (StreamWriter w = new StreamWriter(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\" + fullFileName, true))
                            {
                                lock (locker)
                                {
                                    lines = newArray;
                                    foreach (string s in newArray)
                                    {

                                        w.WriteLine(s);

                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                    }

                    return lines;
                }
            }
            catch
            {
            }

            return lines;
        }
    }
}
