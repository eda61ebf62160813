using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace Gardavel.Core.Validation
{
    //The class enables version checking with the vendor's website.
    public static class VersionManager
    {
        /// <summary>
        /// The address of versions.txt that CheckVersion reads; set it to check against another.
        /// </summary>
        public static string VersionsFileUrl = "https://www.vendor.example/vendor-software/updates/versions.txt";

        public static async Task<bool> CheckVersion(string ApplicationToBeChecked, string InstalledVersion)
        {
            //recovering the entire file
            using (HttpClient client = new HttpClient())
            {
                client.Timeout = TimeSpan.FromSeconds(2); // 2 seconds timeout setting

                try
                {
                    // Blocks on the request, so a failure arrives wrapped in AggregateException
                    // and the timeout is reported there, not as a bare TaskCanceledException.
                    string content = client.GetStringAsync(VersionsFileUrl).Result;

                    string[] lines = content.Split(
                        new string[] { "\r\n", "\r", "\n" }, //uses different line endings
                        StringSplitOptions.RemoveEmptyEntries
                    );

                    foreach (string line in lines)
                    {
                        // The first line for exactly this name wins.
                        if (line.StartsWith(ApplicationToBeChecked + "="))
                        {
                            string[] parts = line.Split(';');
                            // Compares the versions number by number, so 10 ranks above 9; text
                            // after the first ';' is ignored.
                            int comparison = CompareVersions(parts[0].Substring(ApplicationToBeChecked.Length + 1), InstalledVersion);
                            return (comparison > 0); // if the found version is greater than the installed version
                        }
                    }
                    // Also returned when the download fails, so callers cannot tell "no newer
                    // version" from "check failed".
                    return false; //this is the case when the searched item was not found in the versions.txt file.
                }
                catch (AggregateException ex)
                {
                    Console.WriteLine($"Error: {ex.InnerException?.Message}");
                }
                catch (TaskCanceledException)
                {
                    Console.WriteLine("Request timed out.");
                    //the false here will be returned
                }
            }

            return false;
        }

        //Compares dot-separated parts as numbers where both are numbers, else as text; a missing part counts as 0.
        private static int CompareVersions(string listedVersion, string installedVersion)
        {
            string[] listed = listedVersion.Split('.');
            string[] installed = installedVersion.Split('.');
            for (int i = 0; i < Math.Max(listed.Length, installed.Length); i++)
            {
                string a = i < listed.Length ? listed[i] : "0";
                string b = i < installed.Length ? installed[i] : "0";
                int comparison = int.TryParse(a, out int x) && int.TryParse(b, out int y) ? x.CompareTo(y) : string.CompareOrdinal(a, b);
                if (comparison != 0)
                {
                    return comparison;
                }
            }
            return 0;
        }
    }
}
