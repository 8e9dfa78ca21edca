/*
 * Holds one member's record for one sport (UID, scores, LevelPoint, MedalPoint, Medal, AiPoint) as
 * public fields with no behavior.
 */
using UnityEngine;
using Olympic.Common;

namespace Olympic.Common
{
    public class GameMemberData
    {
        public long UID;
        public eSport Sport;
        public int BestScore;
        public int WinScore;
        public int LevelPoint;
        public long MedalPoint;
        public MedalData Medal;
        public float AiPoint;
    }
}
