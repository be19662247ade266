// Stand-in for the Unity player: starts the program (placeholder until the start is written).
public static class Program { public static int Main(string[] args) => 0; }
