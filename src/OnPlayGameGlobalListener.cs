/// <summary>
/// Callbacks for invitations being received or removed, and for the player's id, name and full
/// data.
/// </summary>
public interface OnPlayGameGlobalListener
{
        // Invitation received event
        void OnInvitationReceived(string invitorId, string invitorName);
        void OnInvitationRemoved(string playerId);
        void OnGetPlayerId(string playerId, string playerName, PlayGameUserInfo fullData);
}
