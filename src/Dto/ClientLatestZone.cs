/*
 * Latest zone entry: id, name and time.
 */
using System;

namespace Hotfix.Dto
{
    public class ClientLatestZone
    {
        public int ZoneId { get; set; }
        public string ZoneName { get; set; }
        public DateTime Time { get; set; }
    }
}
