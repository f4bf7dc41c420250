using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: AssemblyTitle("PhotoCryptPro")]
[assembly: AssemblyDescription("Verschlüsselt und entschlüsselt Dateien mit einem Passwort.")]
[assembly: AssemblyCompany("PhotoCryptPro")]
[assembly: AssemblyProduct("PhotoCryptPro")]
[assembly: AssemblyCopyright("Copyright © PhotoCryptPro")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: InternalsVisibleTo("PhotoCryptPro.Tests")]
