// The host and the tests drive the engine stand-in's frame loop and input.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Host")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]
