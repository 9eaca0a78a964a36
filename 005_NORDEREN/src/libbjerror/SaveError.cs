using System;
using System.IO;

namespace libbjerror
{
    /// <summary>
    /// The program's error reporter: each Save appends a dated report of the fields to the error
    /// log in the program's data folder.
    /// </summary>
    public class SaveError
    {
        public static readonly string FILE_LOG = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
            "NORDEREN Adaptaciones" + Path.DirectorySeparatorChar + "NORDEREN Control" + Path.DirectorySeparatorChar + "error.log");

        public string CurrentVersion;
        public string Id;
        public string channel;
        public string AppName;
        public string installationId;
        public string msgError;

        public void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FILE_LOG));
            File.AppendAllText(FILE_LOG, string.Format(
                "[{0:yyyy-MM-dd HH:mm:ss}] {1} {2} ({3}) channel: {4} installation: {5}{6}{7}{6}{6}",
                DateTime.Now, AppName, CurrentVersion, Id, channel, installationId, Environment.NewLine, msgError));
        }
    }
}
