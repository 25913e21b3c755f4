namespace Player
{
    public static class EncyclopediaScene
    {
        public static void Build() { }
    }
}
