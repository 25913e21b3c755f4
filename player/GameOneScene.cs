namespace Player
{
    public static class GameOneScene
    {
        public static void Build() { }
    }
}
