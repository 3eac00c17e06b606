/*
 * Adapts the IJoy account interface to GMGSDK. Initialization hooks AldeniaManager's
 * onGotPackageListData to the SDK's package-list event, then starts the SDK. Every other member
 * forwards to GMGSDK.user, reducing each SDK callback to a single string for the caller.
 */
using System;

namespace ServerLib_JOY
{
	public class Joy_GP : IJoy
	{
        public override void doInitJoy(int appId)
        {
            // The handler is subscribed before Init, so it is already attached when initialization
            // starts; appId is not used.
            GMGSDK.OnGotPackageListDataEvent += AldeniaManager.instance.aldeniaSDK.onGotPackageListData;
            GMGSDK.Init(new GMGSDKCallbackImpl());
        }

		public override string getUid()
		{
            return GMGSDK.user.getUid();
		}

		public override string getChannelID()
		{
            return GMGSDK.user.getChannelId();
		}

		public override string getNickName()
		{
			return GMGSDK.user.getNickName();
		}

		public override bool UpdateNickName(string nickName, string phoneNum, Action<string> callback)
		{
            // The SDK's bool result is dropped and only the data string reaches the callback; the
            // method returns true without checking or waiting for that result.
            GMGSDK.user.updateUserInfo(nickName, phoneNum, (bool ret, string data) => {
                callback( data );
            } );
            return true;
		}

        public override void getCDKeyData(string cdKey, Action<string> callback)
        {
            // With no callback, the one-argument overload is called and any reward items are never
            // read.
            if(callback == null)
            {
                GMGSDK.user.getCDKey(cdKey);
            }
            else
            {
                // The reward item list is ignored; only the data string is passed on.
                GMGSDK.user.getCDKey(cdKey, delegate(string data, System.Collections.Generic.List<GRewardItem> items) {
                    if(callback != null)
                    {
                        callback(data);
                    }
                });
            }
        }

		public override int getUnReadMailNum()
		{
            return GMGSDK.user.getNeverReadMailNum();
		}

		public override void showMailDialogT()
		{
            GMGSDK.user.showMailDialog();
		}
	}
}
