// Stand-in for the GameSparks SDK, written for this project from its callers: no backend is
// reached. A registration prints what it sends (of the password only whether there is one) and is
// answered at once. IGameSparksTimer is an empty declaration that only lets the SDK files in src/
// compile.
using System;
using UnityEngine;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Responses
{
    public class RegistrationResponse
    {
    }
}

namespace GameSparks.Api.Requests
{
    public class RegistrationRequest
    {
        string displayName;
        string userName;
        string password;

        public RegistrationRequest SetDisplayName(string displayName)
        {
            this.displayName = displayName;
            return this;
        }

        public RegistrationRequest SetPassword(string password)
        {
            this.password = password;
            return this;
        }

        public RegistrationRequest SetUserName(string userName)
        {
            this.userName = userName;
            return this;
        }

        public void Send(Action<RegistrationResponse> callback)
        {
            Debug.Log("GameSparks: registered display name " + displayName + ", user name " + userName
                + (string.IsNullOrEmpty(password) ? ", no password" : ", a password"));
            callback(new RegistrationResponse());
        }
    }
}

namespace GameSparks.Platforms
{
    public interface IGameSparksTimer
    {
    }
}
