/*
 * Equipment held in storage.
 */
using System.Collections.Generic;

namespace Hotfix.Dto
{
    public class ClientPlayerStorage
    {
        public List<ClientEquipment> Equipments { get; set; }
    }
}
