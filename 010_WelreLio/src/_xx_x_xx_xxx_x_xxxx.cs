using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;

//
// Überprüfen Sie die Zusatzinformationen zu Assembly, um die mit einem Assembly verknüpften Attribute zu ändern.
//
[assembly: AssemblyTitle("WelreLio.Client")]
[assembly: AssemblyDescription("")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("")]
[assembly: AssemblyProduct("WelreLio.Client")]
[assembly: AssemblyCopyright("Copyright © 2025")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]
[assembly: ComVisible(false)]
[assembly: NeutralResourcesLanguage("en")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
