using System.Reflection;

// Build and revision are filled at build time: days since Jan-1-2000 and seconds since midnight / 2,
// which Program.Version turns into the date of the build.
[assembly: AssemblyVersion("1.2.*")]
