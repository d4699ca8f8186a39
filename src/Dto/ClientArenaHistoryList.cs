/*
 * Wraps a list of arena history items; Items stays null until a caller assigns it.
 */
using System.Collections.Generic;

namespace Hotfix.Dto
{
    public class ClientArenaHistoryList
    {
        public List<ClientArenaHistoryListItem> Items { get; set; }
    }
}
