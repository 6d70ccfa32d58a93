// Plain stand-in for the Google Play Games sign-in service: no account is reached. Activated, it
// becomes Social's platform, signs in a local stand-in player and "shows" achievements in the log.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        public static void Activate() => Social.Active = new PlayGamesPlatform();
        public ILocalUser localUser => this;
        public void Authenticate(Action<bool> callback) => callback(true);
        public void ShowAchievementsUI() => Debug.Log("Play Games: achievements shown");
    }
}
