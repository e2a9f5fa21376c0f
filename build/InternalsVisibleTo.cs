[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Garmeza.Tests")]
