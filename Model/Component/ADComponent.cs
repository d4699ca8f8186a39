using System;
using AdService;

namespace Model
{
    public class ADComponent
    {
        /// <summary>
        /// Plays the rewarded ad of the slot; onRewarded runs once it has been watched.
        /// </summary>
        public void LoadAndShow(string slotId, Action onRewarded)
        {
            AdPlayer.Play(slotId, onRewarded);
        }
    }
}
