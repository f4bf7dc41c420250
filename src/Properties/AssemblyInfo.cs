using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("PhotoCryptPro")]
[assembly: AssemblyDescription("Verschlüsselt und entschlüsselt Dateien mit einem Passwort.")]
[assembly: AssemblyCompany("PhotoCryptPro")]
[assembly: AssemblyProduct("PhotoCryptPro")]
[assembly: AssemblyCopyright("Copyright © PhotoCryptPro")]
[assembly: ComVisible(false)]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: InternalsVisibleTo("PhotoCryptPro.Tests")]
