/*
 * Twenty-one usage categories with distinct values, from Data at zero to Video at twenty. None
 * sits at four rather than zero, so the default is Data.
 */
namespace ZentaNo.Enumerations
{
    public enum UsageHistoryType
    {
        Data,
        SMS,
        Wifi,
        Voice,
        None,
        TalkTime,
        Airtime,
        DataAmount,
        SmsAmount,
        VoiceAmount,
        VoiceUsage,
        ONNET,
        VAS,
        MobileData,
        MobileVoice,
        HomeVoice,
        Analytic,
        Internet,
        Call,
        Local,
        Video
    }
}
