// Stand-in for the Google Play Games sign-in service (GooglePlayGames): Activate makes it
// Social.Active, Authenticate signs the local player in, ReportScore records the score and
// ShowLeaderboardUI writes the board with the recorded scores to the log.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        static PlayGamesPlatform instance = new PlayGamesPlatform();
        Dictionary<string, long> scores = new Dictionary<string, long>();

        public static void Activate() => Social.Active = instance;

        public ILocalUser localUser => this;
        public bool authenticated { get; private set; }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            Debug.Log("Play Games: signed in");
            callback(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (authenticated) scores[board] = score;
            Debug.Log("Play Games: score " + score + " reported to " + board);
            callback(authenticated);
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            Debug.Log("Play Games: leaderboard " + leaderboardId + (scores.TryGetValue(leaderboardId, out long score) ? ", best " + score : ", no score"));
        }
    }
}
