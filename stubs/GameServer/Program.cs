// Stand-in for the game server (placeholder until written).
public static class Program { public static int Main(string[] args) => 0; }
