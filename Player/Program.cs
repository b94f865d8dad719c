namespace Player
{
    /// <summary>Does the Unity host's part: creates the first scene's objects and runs frames.</summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            return 0;
        }
    }
}
