using System.Diagnostics;
using System.Text;
using DSAClientCore.Interfaces;
using Intel.DSA.CommonCore.Interfaces;
using Intel.DSA.CommonCore.Rules.Models;

namespace DSAClientCore.Controllers.Computer
{
    /// <summary>
    /// Runs the Arc graphics and resizable BAR detection program (DSAArcDetect64.exe, installed
    /// beside this program) with the configuration data's detection configuration.
    /// </summary>
    public class ArcDetectController : IArcDetect
    {
        private const string ARC_DETECT_FILE_NAME = "DSAArcDetect64.exe";
        // The name the program opens, relative to its working directory (off Windows, where a
        // backslash is no separator, the file's whole name).
        private const string REBAR_CONFIGURATION_FILE_NAME = ".\\Rebar.json";

        private readonly IConfigurationDataSource _configurationDataSource;
        private readonly ILogging _logging;

        public ArcDetectController(IConfigurationDataSource configurationDataSource, ILogging logging)
        {
            _configurationDataSource = configurationDataSource;
            _logging = logging;
        }

        /// <summary>
        /// The detection's result as the program writes it in its json mode, for the computer
        /// maker <paramref name="manufacturerName"/> (the OEM name the configuration data gives it,
        /// or null). The program runs in a new folder that holds the configuration data's
        /// detection configuration as its Rebar.json.
        /// </summary>
        /// <exception cref="InvalidDataException">The program's output is not a detection result.</exception>
        public string GetOutputJson(string manufacturerName)
        {
            DirectoryInfo workingDirectory = Directory.CreateTempSubdirectory("ArcDetect");
            try
            {
                File.WriteAllText(Path.Combine(workingDirectory.FullName, REBAR_CONFIGURATION_FILE_NAME), _configurationDataSource.GetRebarConfiguration(), Encoding.UTF8);

                var startInfo = new ProcessStartInfo(Path.Combine(AppContext.BaseDirectory, ARC_DETECT_FILE_NAME))
                {
                    WorkingDirectory = workingDirectory.FullName,
                    UseShellExecute = false,
                    CreateNoWindow = true,
                    RedirectStandardOutput = true
                };
                // The OEM name is the third argument, after the data address.
                startInfo.ArgumentList.Add("json");
                startInfo.ArgumentList.Add(_configurationDataSource.SourceUri.ToString());
                if (manufacturerName != null)
                {
                    startInfo.ArgumentList.Add(manufacturerName);
                }

                string output;
                using (Process arcDetect = Process.Start(startInfo))
                {
                    output = arcDetect.StandardOutput.ReadToEnd();
                    arcDetect.WaitForExit();
                }

                _logging.TraceInformation($"{ARC_DETECT_FILE_NAME} output: {output}", GetType());
                try
                {
                    ArcOutput.LoadFromJsonStream(new MemoryStream(Encoding.UTF8.GetBytes(output)));
                }
                catch (Exception ex)
                {
                    throw new InvalidDataException($"{ARC_DETECT_FILE_NAME} gave no detection result", ex);
                }

                return output;
            }
            finally
            {
                workingDirectory.Delete(true);
            }
        }
    }
}
