/*
 * Carries one hook of a song, linked by SongID, with timing fields named in milliseconds; Name
 * starts empty and Created takes the local time at construction.
 */
using System;
using Dapper.FluentMap.Mapping;

namespace CalneRaNet.DataAccess.Model
{
    public class HookData
    {
        public int HookID { get; set; }
        public string Name { get; set; } = string.Empty;
        public int SongID { get; set; }
        public int HookIndex { get; set; }
        public int CueInMs { get; set; }
        public int FadeInMs { get; set; }
        public int EOMMs { get; set; }
        public int CueOutMs { get; set; }
        public int Active { get; set; }
        public DateTime Created { get; set; } = DateTime.Now; 
    }
}
