// The component tests reach the client's internal services (Services, Session, HomeService …).
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("BookRegistry.Client.Tests")]
