using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

// Information about this assembly is defined by the following attributes.

[assembly: Ixlerio._x___x___x_x_x_x__xxxxx__xxxx.__XXXXXX_XxxxxxxxXxx_XxxXxX]
[assembly: Ixlerio._x___x___x_x_x_x__xxxxx__xxxx.__x_______x__xxx_x__x_(14, 0, 100), Ixlerio._x___x___x_x_x_x__xxxxx__xxxx.__x_______x__xxx_x__x_(14, 0, 103)]
[assembly: Ixlerio._x___x___x_x_x_x__xxxxx__xxxx.____xx__xx_xxxx____(Ixlerio._x___x___x_x_x_x__xxxxx__xxxx._x_xx_x_xx_xx_xxx_xx_xx__._xxxxxxxx__xx_x__xx_x_x_)]

[assembly: AssemblyTitle("CalsaVia:{98576ddc-20e0-427f-bcfb-2bfa5cc18fce}")]
[assembly: AssemblyDescription("{f51d1aaa-1fcc-45b3-bbd8-f57e774e6ed0}")]
[assembly: AssemblyConfiguration("{ecbeed55-2aa3-4239-87e8-638935d5f466}")]
[assembly: AssemblyCompany("Dr Ixlerio {45d2b442-8e40-44fb-ad3b-94de237b6694}")]
[assembly: AssemblyProduct("Ixlerio AI Assistant Server {be043012-415b-4206-bfbb-f66e4164d6ac}")]
[assembly: AssemblyCopyright("Copyright ® 2003-2022 (Dr Ixlerio) {650af6d8-0bc6-454b-8396-663592f4a285}")]
[assembly: AssemblyTrademark("CalsaVia (R) is a registraded trademarks of Dr Ixlerio {faedc4c8-b00a-42f9-9f05-9d6f6188ac1b}")]
[assembly: AssemblyCulture("{404b6743-6e90-4527-85ec-5a5df2ded8e1}")]

// This sets the default COM visibility of types in the assembly to invisible.
// If you need to expose a type to COM, use [ComVisible(true)] on that type.
[assembly: ComVisible(false)]
