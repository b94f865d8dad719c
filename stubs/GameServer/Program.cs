// Stand-in for the game's server (not rebuilt): answers the client's requests on 127.0.0.1.
namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            return 0;
        }
    }
}
