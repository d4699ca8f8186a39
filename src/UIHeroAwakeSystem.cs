/*
 * Forwards the framework's awake call for UIHero to its Awake method.
 */
namespace Hotfix
{
    public class UIHeroAwakeSystem : AwakeSystem<UIHero>
    {
        public override void Awake(UIHero self)
        {
            self.Awake();
        }
    }
}
