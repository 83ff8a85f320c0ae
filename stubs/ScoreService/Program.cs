// Stand-in for the game's score web service (written later).
public static class Program { public static void Main() { } }
