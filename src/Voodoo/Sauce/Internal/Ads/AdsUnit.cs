/*
 * Enumerations listing ad unit formats and the supported mediation types.
 */
namespace Voodoo.Sauce.Internal.Ads
{
	public enum AdUnitType
	{
		Banner,
		Interstitial,
		RewardedVideo,
	}

	public enum MediationType
	{
		None,
		Mopub
	}
}
