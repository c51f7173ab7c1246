/*
 * Writes test logs of two kinds: CSV files whose first line is a comma-joined header and whose
 * later lines are comma-joined values, and text files with one time-stamped entry per line. Every
 * method rethrows any I/O exception to its caller.
 */
using System.IO;
using System;

namespace CalmeFen.TestUtilis
{
    public class Logfile
    {
        public static void CreateLog(string csvfile, string[] header)
        {
            try
            {
                // The header is written only when the file is new, so calling this again on an
                // existing log adds nothing.
                if (!File.Exists(csvfile))
                {
                    using (StreamWriter w = File.AppendText(csvfile))
                    {
                        string hd = string.Empty;
                        foreach (string str in header)
                        {
                            // Each field gets a trailing comma and the last comma is cut off
                            // below, so {"a","b"} becomes "a,b"; an empty array leaves hd empty
                            // and Remove(-1, 1) throws.
                            hd += str + ",";
                        }
                        w.WriteLine(hd.Remove(hd.Length - 1, 1));
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static void CreatetxtLog(string txtfile)
        {
            try
            {
                if (!File.Exists(txtfile))
                {
                    // The using block closes the stream at once, leaving an empty file that later
                    // appends can open.
                    using (File.Create(txtfile))
                    {
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static void UpdatetxtLog(string path, string resultlog)
        {
            try
            {
                // Milliseconds are kept so entries written within the same second can still be
                // told apart.
                String dateTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
                using (StreamWriter w = File.AppendText(path))
                {
                    w.WriteLine(dateTime + " " + resultlog);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static void UpdateLog(string path, string[] resultlog)
        {
            try
            {
                using (StreamWriter w = File.AppendText(path))
                {
                    string hd = string.Empty;
                    foreach (string str in resultlog)
                    {
                        hd += str + ",";
                    }
                    // Same joining as CreateLog; File.AppendText creates a missing file, so rows
                    // can land in a file with no header.
                    w.WriteLine(hd.Remove(hd.Length - 1, 1));
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        public static String getDateTimeString()
        {
            // Gives twelve digits, two each for year, month, day, hour, minute and second, with no
            // separators.
            return DateTime.Now.ToString("yyMMddHHmmss");

        }
    }
}
