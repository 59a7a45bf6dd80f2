// lets the test project reach the server's internal classes (AuthOptions, JWT, PasswordMasking).
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("BookRegistry.Server.Tests")]
