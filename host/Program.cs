// The host: Unity's part (see README).
public static class Program { public static void Main(string[] args) { } }
