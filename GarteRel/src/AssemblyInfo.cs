[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("GarteRel.Tests")]
