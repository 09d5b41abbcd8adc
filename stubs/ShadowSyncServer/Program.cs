// Stand-in for the transcription web service (the "ShadowSync" service) that the program talks
// to through IProxy. It is not the real service: it keeps its data in memory, seeded from
// Data/seed.xml, and answers the requests that Solridex.InScribe.ServiceProxy.Proxy makes.
// Start (README): cd stubs/ShadowSyncServer && npm ci --prefix Editor && dotnet run -- --urls http://127.0.0.1:5080
namespace ShadowSyncServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            StandInServer.Create(args).Run();
        }
    }
}
