/*
 * Payloads for hero changes. A type change carries the new HeroType with its ClientHeroSkills. A
 * status update carries S, A, V, I, D, L and P. The reset variant carries those same seven plus
 * Reset, Lv, Exp, T, Coin and a ClientHeroSkills.
 */
namespace Hotfix.Dto
{
    public class ClientHeroTypeChange
    {
        public HeroType Type { get; set; }
        public ClientHeroSkills Skill { get; set; }
    }

    public class ClientHeroStatus
    {
        public int S { get; set; }
        public int A { get; set; }
        public int V { get; set; }
        public int I { get; set; }
        public int D { get; set; }
        public int L { get; set; }
        public int P { get; set; }
    }
    
    public class ClientResetHeroStatus
    {
        public int S { get; set; }
        public int A { get; set; }
        public int V { get; set; }
        public int I { get; set; }
        public int D { get; set; }
        public int L { get; set; }
        public int P { get; set; }
        public int Reset { get; set; }
        public int Lv { get; set; }
        public long Exp { get; set; }
        public HeroType T { get; set; }
        public long Coin { get; set; }
        public ClientHeroSkills Skill { get; set; }
    }
}
