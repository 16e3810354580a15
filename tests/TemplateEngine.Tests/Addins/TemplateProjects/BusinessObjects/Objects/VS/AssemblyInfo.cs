using System.Reflection;

[assembly: AssemblyTitle("Business objects")]
