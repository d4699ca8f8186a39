/*
 * Mail payloads: system mails carry a title, content and rewards, and common mails add an
 * ExpireTime. Both use ClientMailReward, which holds an item Id and Count, a single Value and a
 * list of equipment, so one reward shape covers items, currencies and gear.
 * ClientMailReceiveReward pairs a mail id with its rewards.
 */
using System;
using System.Collections.Generic;

namespace Hotfix.Dto
{
    public class ClientMails
    {
        public List<ClientSysMail> SysMails { get; set; }
        
        public List<ClientCommonMail> CommonMails { get; set; }
    }

    public class ClientSysMail
    {
        public long MailId { get; set; }
        
        public string Title { get; set; }
        
        public string Content { get; set; }
        
        public List<ClientMailReward> Rewards { get; set; }
    }
    
    public class ClientCommonMail
    {
        public long MailId { get; set; }
        
        public string Title { get; set; }
        
        public string Content { get; set; }
        
        public List<ClientMailReward> Rewards { get; set; }
        
        public DateTime ExpireTime { get; set; }
    }
    
    //获取奖励所需数据
    public class ClientMailReceiveReward
    {
        /// <summary>
        /// Identifies which mail the rewards belong to.
        /// </summary>
        public long MailId { get; set; }
        
        public List<ClientMailReward> Rewards { get; set; }
    }
    
    public class ClientMailReward
    {
        //道具id
        public int Id { get; set; }
        
        //道具数量
        public int Count { get; set; }
        
        //金币，钻石，荣耀
        public long Value { get; set; }
        
        //装备
        public List<ClientEquipment> Equips { get; set; }
    }
}
