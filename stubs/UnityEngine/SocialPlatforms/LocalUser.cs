// Stands in for UnityEngine.SocialPlatforms' local user (Social.localUser): the one player on the
// device, signed in as soon as asked.
using System;

namespace UnityEngine.SocialPlatforms
{
    public class LocalUser
    {
        public bool authenticated { get; private set; }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            callback(true);
        }
    }
}
