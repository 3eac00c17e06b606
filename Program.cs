// The start: the host's part (see README). Filled by the engine stand-in's work.
public static class Program
{
    public static void Main(string[] args)
    {
    }
}
