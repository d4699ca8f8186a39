/*
 * Bag contents: the arena auto-sale flag, equipment and stacked items, plus the equipment instance
 * shape and its random attribute entries. Equipment pieces are told apart by their instance Id and
 * resolved to config through EquipmentId.
 */
using System.Collections.Generic;

namespace Hotfix.Dto
{
    public class ClientPlayerPackage
    {
        //竞技场自动出售开关
        public int AutoSaleFlag { get; set; }
        
        public List<ClientEquipment> Equipments { get; set; }
        public List<ClientItem> Items { get; set; }
    }

    public class ClientEquipment
    {
        //装备专属辨识字段(由GAME生成)
        public long Id { get; set; }
        
        //装备模版ID
        public int EquipmentId { get; set; }
        
        //是否锁定
        public bool Locked { get; set; }
        
        //基础随机属性(基础属性中带百分比的属性1-4个，其他5个)
        public List<ClientEquipBase> BaseValues { get; set; }
        
        //附加随机属性(附加属性必定拥有3个不带百分比的随机属性)
        public List<ClientEquipBase> BonusValues { get; set; }

        public List<int> InlayCards { get; set; } //数量和装备槽数量对应 未镶嵌的对应为-1
    }
    

    public class ClientEquipBase
    {
        public EquipmentValueType ValueType { get; set; }
        public int Value { get; set; }
        public int RareType { get; set; }//测试用 真实时隐藏该数据
    }
    
    public class ClientItem
    {
        /// <summary>
        /// Instance id. The bag helpers look items up by ItemId instead and act on the first match.
        /// </summary>
        public long Id { get; set; }
        public int ItemId { get; set; }
        public int Count { get; set; }
    }
}
