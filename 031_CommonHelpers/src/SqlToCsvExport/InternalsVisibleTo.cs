// The tests call the program's internal Program and Startup (Startup.Main joins Program.Run).
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("SqlToCsvExport.Tests")]
