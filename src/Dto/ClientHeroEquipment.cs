/*
 * List of the hero's equipment pieces.
 */
using System.Collections.Generic;

namespace Hotfix.Dto
{
    public class ClientHeroEquipment
    {
        public List<ClientEquipment> Equipments { get; set; }
    }
}
