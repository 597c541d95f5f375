namespace Assets.Scripts.WizzardSwipeEngine
{
    public static class LevelSettings
    {
        // The level's ground index into Ground.GroundSprites.
        public static int Ground;
    }
}
