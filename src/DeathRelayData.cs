/*
 * Plain holder for relay state: a flag, a role id and a model.
 */
using UnityEngine;
public class DeathRelayData
{
    public bool isCanRelay = false;
    public int relayRoleId = 0;
    public GameObject relayModel = null;
}
