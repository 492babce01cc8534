/*
 * When the first argument names an existing file, stores that path text in fileScan.dat under the
 * roaming application data folder.
 */
using System;

namespace ScanFIle
{
    class Program
    {
        static void Main(string[] args)
        {
            string filename = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\fileScan.dat";
            if (args.Length > 0)
                if (System.IO.File.Exists(args[0]))
                {
                    // This writes the path string, not the file's contents, and replaces earlier
                    // contents, so only the latest path remains.
                    System.IO.File.WriteAllText(filename, args[0]);
                }
        }
    }
}
