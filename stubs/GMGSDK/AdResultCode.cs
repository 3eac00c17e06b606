// Stands in for the publisher's iOS SDK: why an ad did not play.
public enum AdResultCode
{
    AD_SUCCESS,
    AD_NOT_LOAD_FAILED,
    AD_NOT_AGAIN_ERROR,
    AD_NO_NETWORK,
    AD_NO_COMPLETE_ERROR,
    AD_CD_ERROR,
}
