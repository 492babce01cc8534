/*
 * Runs ScanFIle.Program.Main through reflection and checks the data file it writes under the
 * application-data folder. Each run given an existing file writes that path there, while runs with
 * no argument or a missing file leave the file as it was.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

public class ScanFileTests
{
    private static void RunMain(params string[] args)
    {
        // Main is static and non-public, so it is found by reflection and its string array is
        // wrapped as its one argument.
        typeof(ScanFIle.Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { args });
    }

    [Fact]
    public void MainKeepsThePathOfTheLatestExistingFile()
    {
        string folder = Directory.CreateTempSubdirectory().FullName;
        string saved = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        // On Linux, ApplicationData follows XDG_CONFIG_HOME, so the data file lands beside the
        // temp folder and not in the user's real settings.
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
        try
        {
            // Program.cs appends a backslash name, so on Linux this is a file beside the folder.
            string dat = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\fileScan.dat";
            string first = Path.Combine(folder, "first.txt"), second = Path.Combine(folder, "second.txt");
            File.WriteAllText(first, "a");
            File.WriteAllText(second, "b");

            RunMain();
            RunMain(Path.Combine(folder, "missing.txt"));
            Assert.False(File.Exists(dat));

            RunMain(first);
            Assert.Equal(first, File.ReadAllText(dat));
            RunMain(second);
            Assert.Equal(second, File.ReadAllText(dat));
            RunMain(Path.Combine(folder, "missing.txt"));
            Assert.Equal(second, File.ReadAllText(dat));
            // The data file sits outside the folder, so the Directory.Delete in the finally block
            // would not remove it.
            File.Delete(dat);
        }
        finally
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", saved);
            Directory.Delete(folder, true);
        }
    }
}
