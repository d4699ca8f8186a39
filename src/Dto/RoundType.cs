namespace Hotfix.Dto
{
    /// <summary>
    /// What a round is for: the idle default fight, the exp and equipment dungeons, the boss and the arena.
    /// </summary>
    public enum RoundType
    {
        Default = 0,
        Exp,
        Equipment,
        Boss,
        Arena,
    }

    /// <summary>
    /// Unit slots are 0 to 5 (row * 2 + column, column 1 the front line); Right is where a single enemy stands.
    /// </summary>
    public static class RoundUnitPos
    {
        public const int Right = 3;
    }
}
