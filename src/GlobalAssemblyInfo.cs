using System.Reflection;

[assembly: AssemblyCompany("Example Analytics Ltd")]
[assembly: AssemblyProduct("Example core software")]
[assembly: AssemblyCopyright("Copyright © Example Analytics Ltd 2018")]
[assembly: AssemblyVersion("7.1.0.0")]
[assembly: AssemblyFileVersion("7.1.0.0")]
