using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Main.Tests")]
