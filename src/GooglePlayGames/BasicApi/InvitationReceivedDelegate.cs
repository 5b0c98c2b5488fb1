namespace GooglePlayGames.BasicApi {

using System;
using GooglePlayGames.BasicApi.Multiplayer;

/// <summary>
/// Delegate for handling an invitation.
/// </summary>
public delegate void InvitationReceivedDelegate(Invitation invitation, bool shouldAutoAccept);
}
