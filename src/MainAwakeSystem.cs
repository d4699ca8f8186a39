/*
 * Forwards the framework's Awake for a Main entity to Main.Awake.
 */
using UnityEngine;

namespace Hotfix
{
    [ObjectSystem]
    public class MainAwakeSystem : AwakeSystem<Main>
    {
        public override void Awake(Main self)
        {
            self.Awake();
        }
    }
}
