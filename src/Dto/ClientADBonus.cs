namespace Hotfix.Dto
{
    /// <summary>
    /// The reward of a watched ad: C the day's new ad count, T the reward's ItemBaseId, V the amount gained, TV the
    /// new total of that currency, I the updated item record (for the boss entry card).
    /// </summary>
    public class ClientADBonus
    {
        public int C { get; set; }

        public int T { get; set; }

        public long V { get; set; }

        public long TV { get; set; }

        public ClientItem I { get; set; }
    }
}
