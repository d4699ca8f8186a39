namespace Hotfix.Dto
{
    /// <summary>
    /// The player's progress in the dungeons: the current 0-based floor of the exp and of the equipment dungeon.
    /// </summary>
    public class ClientFightData
    {
        public int ExpIndex { get; set; }

        public int EquipIndex { get; set; }
    }
}
