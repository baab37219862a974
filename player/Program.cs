// The player: does what the Unity player does for these scripts (written in the build issue).
public static class Program
{
    public static int Main(string[] args) { return 0; }
}
