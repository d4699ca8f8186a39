namespace Hotfix
{
    /// <summary>
    /// Hero classes. The values and names go over the wire (JSON ints; ApiHero posts ToString()), so each is distinct.
    /// Sword is the novice class; Knight to Monk are the eight advanced classes. BlueArcher and RedArcher are
    /// monster kinds that strike twice (DamageHelper).
    /// </summary>
    public enum HeroType
    {
        Unknown = 0,
        Sword = 1,
        Knight = 2,
        Crusader = 3,
        Magician = 4,
        Wizard = 5,
        Sage = 6,
        Thief = 7,
        Assassin = 8,
        Rogue = 9,
        Acolyte = 10,
        Priest = 11,
        Monk = 12,
        Archer = 13,
        Hunter = 14,
        Bard = 15,
        BlueArcher = 16,
        RedArcher = 17,
    }

    /// <summary>
    /// Card frame of a unit: Card1 to Card4, CardBoss and CardWBoss.
    /// </summary>
    public enum HeroQuality
    {
        Silver,
        Green,
        Blue,
        Purple,
        Boss,
        WorldBoss,
    }

    /// <summary>
    /// The eight advanced classes in the 1 to 8 order of SkillsNumbericHelper.GetHeroTypeByType.
    /// </summary>
    public enum ConfigCardType
    {
        jianwei = 1,
        dunwei = 2,
        anshaguizhe = 3,
        duxingzhe = 4,
        damofashi = 5,
        zhandoufashi = 6,
        dasijiao = 7,
        wuguan = 8,
    }

    public enum SkillAtkType
    {
        Single,
        All,
        LineX,
        LineY,
        LineXY,
        Round,
    }
}
