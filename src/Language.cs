//Language chosen at the start of the game
public static class Language
{
    public static bool english;
}
