namespace Hotfix
{
    /// <summary>
    /// Equipment slots in slot order (E1 to E8; equipment ids run group * 10 + 1 to 8 in this order). Ring1 is the
    /// ring, Ring2 the necklace.
    /// </summary>
    public enum EquipmentType
    {
        Weapon = 1,
        BodyTop = 2,
        BodyBottom = 3,
        Wrap = 4,
        Head = 5,
        Shoes = 6,
        Ring1 = 7,
        Ring2 = 8,
    }

    /// <summary>
    /// Ordered: (int)Quality weighs fight power and rarity. L10 is the top tier.
    /// </summary>
    public enum EquipmentQuality
    {
        L1 = 1,
        L2 = 2,
        L3 = 3,
        L4 = 4,
        L10 = 10,
    }

    /// <summary>
    /// The kind of an equipment value (ClientEquipBase.ValueType, sent by the server as an int).
    /// </summary>
    public enum EquipmentValueType
    {
        Atk,
        AtkRate,
        Matk,
        MatkRate,
        Def,
        DefRate,
        Mdef,
        MdefRate,
        Hp,
        HpRate,
        Hit,
        HitRate,
        Flee,
        FleeRate,
    }

    /// <summary>
    /// What the package sells by itself, one bit each: qualities L1 to L4 and T1 to T3. Stored and posted as an int.
    /// </summary>
    [System.Flags]
    public enum PackageAutoSellFlag
    {
        L1 = 1,
        L2 = 2,
        L3 = 4,
        L4 = 8,
        T1 = 16,
        T2 = 32,
        T3 = 64,
    }

    /// <summary>
    /// Item ids of the currencies and of the boss entry card (ClientADBonus.T).
    /// </summary>
    public enum ItemBaseId
    {
        Coin = 1,
        Diamond = 2,
        Crystal = 3,
        GloryCoin = 4,
        BossEntryCard = 10,
    }

    public enum RewardType
    {
        Mail,
    }
}
