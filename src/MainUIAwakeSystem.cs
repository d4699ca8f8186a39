/*
 * Forwards the framework's Awake for a MainUI entity to MainUI.Awake.
 */
using Model;

namespace Hotfix
{
    [ObjectSystem]
    public class MainUIAwakeSystem : AwakeSystem<MainUI>
    {
        public override void Awake(MainUI self)
        {
            self.Awake();
        }
    }
}
