// The tests call the application's message filter (AppMessageFilter, internal) as the message loop does.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("WFX.Tests")]
