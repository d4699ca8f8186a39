namespace Hotfix
{
    /// <summary>
    /// The boss fight's reward payload, from the boss request (WindowSelectBoss) to the end of the fight (FightManager).
    /// </summary>
    public static class FightBossVariables
    {
        public static Dto.ClientFightBossRoundInfo Info;
    }
}
