// Stand-in for Prime31's Google Play Game Services plug-in (not the real plug-in): PlayGameServices,
// GPGManager and GPGAchievementMetadata, written from their caller (GooglePlayGameServiceManager), called
// members only. Authentication succeeds; achievements are recorded in memory (an unlocked one as a standard
// achievement, type 0; an incremented one as incremental, type 1, with its steps summed) and
// getAllAchievementMetadata lists what has been recorded. The achievement list UI shows nothing. Events
// arrive in a later frame, as the plug-in's do.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
    public class GPGAchievementMetadata
    {
        public string achievementId;
        public int type;                // 0 standard, 1 incremental
    }

    public static class GPGManager
    {
        public static event Action<string> authenticationSucceededEvent;
        public static event Action<string> authenticationFailedEvent;
        public static event Action<string, bool> unlockAchievementSucceededEvent;
        public static event Action<string, string> unlockAchievementFailedEvent;
        public static event Action<string, bool> incrementAchievementSucceededEvent;
        public static event Action<string, string> incrementAchievementFailedEvent;

        internal static void OnAuthenticationSucceeded(string playerId)
        {
            if (null != authenticationSucceededEvent)
            {
                authenticationSucceededEvent(playerId);
            }
        }

        internal static void OnUnlockAchievementSucceeded(string achievementId, bool newlyUnlocked)
        {
            if (null != unlockAchievementSucceededEvent)
            {
                unlockAchievementSucceededEvent(achievementId, newlyUnlocked);
            }
        }

        internal static void OnIncrementAchievementSucceeded(string achievementId, bool newlyUnlocked)
        {
            if (null != incrementAchievementSucceededEvent)
            {
                incrementAchievementSucceededEvent(achievementId, newlyUnlocked);
            }
        }
    }

    public static class PlayGameServices
    {
        private static readonly System.Random m_random = new System.Random();
        private class Achievement
        {
            public string id;
            public int type;
            public int completedSteps;
            public bool isUnlocked;
        }

        private static readonly List<Achievement> m_achievements = new List<Achievement>();
        private static string m_playerId = null;
        private static bool m_debugLog = false;

        public static void enableDebugLog(bool shouldEnable)
        {
            m_debugLog = shouldEnable;
        }

        public static void authenticate()
        {
            if (null == m_playerId)
            {
                m_playerId = m_random.Next(1, int.MaxValue).ToString();
            }

            string playerId = m_playerId;
            NativeCallbackPump.Post(() => GPGManager.OnAuthenticationSucceeded(playerId));
        }

        // The achievements view, which this stand-in shows as a line in the log.
        public static void showAchievements()
        {
            Debug.Log("[PlayGameServices] achievements view: " + m_achievements.Count + " recorded");
        }

        public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
        {
            Achievement achievement = FindOrAdd(achievementId, 0);
            bool newlyUnlocked = !achievement.isUnlocked;
            achievement.isUnlocked = true;

            NativeCallbackPump.Post(() => GPGManager.OnUnlockAchievementSucceeded(achievementId, newlyUnlocked));
        }

        public static void incrementAchievement(string achievementId, int numSteps)
        {
            Achievement achievement = FindOrAdd(achievementId, 1);
            achievement.completedSteps += numSteps;

            // The step total that unlocks an incremental achievement is set in the Play console, which the
            // stand-in does not have, so an increment never unlocks.
            NativeCallbackPump.Post(() => GPGManager.OnIncrementAchievementSucceeded(achievementId, false));
        }

        public static List<GPGAchievementMetadata> getAllAchievementMetadata()
        {
            List<GPGAchievementMetadata> list = new List<GPGAchievementMetadata>();
            foreach (Achievement achievement in m_achievements)
            {
                GPGAchievementMetadata metadata = new GPGAchievementMetadata();
                metadata.achievementId = achievement.id;
                metadata.type = achievement.type;
                list.Add(metadata);
            }
            return list;
        }

        private static Achievement FindOrAdd(string achievementId, int type)
        {
            Achievement achievement = m_achievements.Find(a => a.id == achievementId);
            if (null == achievement)
            {
                achievement = new Achievement();
                achievement.id = achievementId;
                achievement.type = type;
                m_achievements.Add(achievement);
            }
            return achievement;
        }

        private static void Log(string message)
        {
            if (m_debugLog)
            {
                Debug.Log("[PlayGameServices] " + message);
            }
        }
    }
}
