using UnityEngine;
using System.Security.Cryptography;


namespace Olympic.Common
{
    /// <summary>
    /// Wire classes are serialized by Newtonsoft.Json under the short JsonProperty keys. Renaming a
    /// field keeps the format, but changing a key breaks exchange with the server.
    /// </summary>
    [GarmeLia.Common.ProtocolMember]
    public class MedalData
    {
        /// <summary>
        /// Gold medal count
        /// </summary>
        [Newtonsoft.Json.JsonProperty("G")]
        public int Gold;
    
        /// <summary>
        /// Silver medal count
        /// </summary>
        [Newtonsoft.Json.JsonProperty("S")]
        public int Silver;
    
        /// <summary>
        /// Bronze medal count
        /// </summary>
        [Newtonsoft.Json.JsonProperty("B")]
        public int Bronze;
    }
    
    /// <summary>
    /// Uses the same keys, S and W, as RankSport and BestScore.
    /// </summary>
    [GarmeLia.Common.ProtocolMember]
    public class SportData
    {
        /// <summary>
        /// Sport name
        /// </summary>
        [Newtonsoft.Json.JsonProperty("S")]
        public eSport Sport;
    
        /// <summary>
        /// Victory score of the sport
        /// </summary>
        [Newtonsoft.Json.JsonProperty("W")]
        public int WinScore;
    }
    
    /// <summary>
    /// UID is JsonIgnore: it is neither written nor read, and stays 0 after deserialization unless
    /// code sets it.
    /// </summary>
    [GarmeLia.Common.ProtocolMember]
    public class BaseRank
    {
        /// <summary>
        /// User ID
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public long UID;
    
        /// <summary>
        /// Rank
        /// </summary>
        [Newtonsoft.Json.JsonProperty("R")]
        public int Rank;
    
        /// <summary>
        /// User's country code
        /// </summary>
        [Newtonsoft.Json.JsonProperty("C")]
        public string CountryCode;
    
        /// <summary>
        /// User's profile image index
        /// </summary>
        [Newtonsoft.Json.JsonProperty("I")]
        public int ImageIndex;
    
        /// <summary>
        /// User's nickname
        /// </summary>
        [Newtonsoft.Json.JsonProperty("N")]
        public string Nickname;
    
        /// <summary>
        /// Server index of uploaded profile image 
        /// </summary>
        [Newtonsoft.Json.JsonProperty("PI")]
        public string ProfileImageUrl;
    
        /// <summary>
        /// User's SNS name
        /// </summary>
        [Newtonsoft.Json.JsonProperty("PN")]
        public string ProfileName;
    
        /// <summary>
        /// Is a member of my ranking
        /// </summary>
        [Newtonsoft.Json.JsonProperty("IR")]
        public bool IsMyRank;
    }
    
    /// <summary>
    /// Inherits keys R, C, I, N, PI, PN and IR from BaseRank. Its own keys P and M must not reuse
    /// any of them.
    /// </summary>
    [GarmeLia.Common.ProtocolMember]
    public class RankMedal : BaseRank
    {
        /// <summary>
        /// Point of the medal
        /// </summary>
        [Newtonsoft.Json.JsonProperty("P")]
        public long Point;
    
        /// <summary>
        /// Medal data
        /// </summary>
        [Newtonsoft.Json.JsonProperty("M")]
        public MedalData Medal;
    }
    
    /// <summary>
    /// Adds S and W to the BaseRank keys, which must stay distinct from the inherited ones.
    /// </summary>
    [GarmeLia.Common.ProtocolMember]
    public class RankSport : BaseRank
    {
        /// <summary>
        /// Without a string enum converter, Newtonsoft writes eSport as its integer value, so
        /// reordering enum members changes the data sent and read.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("S")]
        public eSport Sport;
    
        /// <summary>
        /// Win score of the sport
        /// </summary>
        [Newtonsoft.Json.JsonProperty("W")]
        public int WinScore;
    }
    
    /// <summary>
    /// If the server omits "S", Sports stays null rather than becoming an empty list.
    /// </summary>
    [GarmeLia.Common.ProtocolMember]
    public class RankResult
    {
        /// <summary>
        /// User ID
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public long UID;
    
        /// <summary>
        /// Season value at the result calculation
        /// </summary>
        [Newtonsoft.Json.JsonProperty("SN")]
        public int Season;
    
        /// <summary>
        /// Medal information
        /// </summary>
        [Newtonsoft.Json.JsonProperty("M")]
        public SimpleMedal Medal;
    
        /// <summary>
        /// Sport results
        /// </summary>
        [Newtonsoft.Json.JsonProperty("S")]
        public System.Collections.Generic.List<SimpleSport> Sports;
    }
    
    /// <summary>
    /// Point is JsonIgnore here, while RankMedal carries it under "P", so SimpleMedal.Point is 0
    /// after deserialization unless set in code.
    /// </summary>
    [GarmeLia.Common.ProtocolMember]
    public class SimpleMedal
    {
        [Newtonsoft.Json.JsonIgnore]
        public long UID;
    
        /// <summary>
        /// Rank
        /// </summary>
        [Newtonsoft.Json.JsonProperty("R")]
        public int Rank;
    
        /// <summary>
        /// Medal data
        /// </summary>
        [Newtonsoft.Json.JsonProperty("M")]
        public MedalData Medal;
    
        /// <summary>
        /// Point of the medal
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public long Point;
    }
    
    /// <summary>
    /// UID is not serialized; only S, R and W are sent and read.
    /// </summary>
    [GarmeLia.Common.ProtocolMember]
    public class SimpleSport
    {
        /// <summary>
        /// User ID
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public long UID;
    
        [Newtonsoft.Json.JsonProperty("S")]
        public eSport Sport;
    
        /// <summary>
        /// Rank
        /// </summary>
        [Newtonsoft.Json.JsonProperty("R")]
        public int Rank;
    
        /// <summary>
        /// Win score 
        /// </summary>
        [Newtonsoft.Json.JsonProperty("W")]
        public int WinScore;
    }
    
    /// <summary>
    /// eItemType is written as its integer value, like eSport.
    /// </summary>
    [GarmeLia.Common.ProtocolMember]
    public class ItemInfo
    {
        /// <summary>
        /// Item type
        /// </summary>
        [Newtonsoft.Json.JsonProperty("T")]
        public eItemType Type;
    
        /// <summary>
        /// Item key
        /// </summary>
        [Newtonsoft.Json.JsonProperty("K")]
        public int Key;
    
        /// <summary>
        /// Item value
        /// </summary>
        [Newtonsoft.Json.JsonProperty("V")]
        public int Value;
    }
    
    [GarmeLia.Common.ProtocolMember]
    public class MatchingData
    {
        /// <summary>
        /// User ID
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public long UID;
    
        /// <summary>
        /// Avatar's country flag
        /// </summary>
        [Newtonsoft.Json.JsonProperty("CC")]
        public string CountryCode;
    
        /// <summary>
        /// Profile image index
        /// </summary>
        [Newtonsoft.Json.JsonProperty("II")]
        public int ImageIndex;
    
        /// <summary>
        /// User's nickname
        /// </summary>
        [Newtonsoft.Json.JsonProperty("NK")]
        public string Nickname;
    
        /// <summary>
        /// Server index of uploaded profile image 
        /// </summary>
        [Newtonsoft.Json.JsonProperty("PI")]
        public string ProfileImageUrl;
    
        /// <summary>
        /// User's SNS name
        /// </summary>
        [Newtonsoft.Json.JsonProperty("PN")]
        public string ProfileName;
    }
    
    /// <summary>
    /// Same keys as SportData (S, W).
    /// </summary>
    [GarmeLia.Common.ProtocolMember]
    public class BestScore
    {
        [Newtonsoft.Json.JsonProperty("S")]
        public eSport Sport;
    
        /// <summary>
        /// Win score of the sport
        /// </summary>
        [Newtonsoft.Json.JsonProperty("W")]
        public int WinScore;
    }
    
    /// <summary>
    /// Data for response User's region, game language
    /// </summary>
    [GarmeLia.Common.ProtocolMember]
    public class ConfigMemberData
    {
    }
}
