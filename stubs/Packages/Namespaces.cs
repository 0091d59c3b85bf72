// Stand-in for outside packages the game only names in `using` lines (DOTween, Google Mobile Ads and the
// publisher's analytics, ads, in-app and robot packages). Nothing from them is called; each namespace holds
// one placeholder type so the `using` compiles.
namespace DG.Tweening
{
	internal class TweeningNamespace
	{
	}
}

namespace GoogleMobileAds.Api
{
	internal class MobileAdsNamespace
	{
	}
}

namespace PELDERIX.AnalyticsSpace
{
	internal class AnalyticsNamespace
	{
	}
}

namespace PELDERIXAds
{
	internal class AdsNamespace
	{
	}
}

namespace PELDERIX.InApp
{
	internal class InAppNamespace
	{
	}
}

namespace PELDERIX.TransformationRobot
{
	internal class TransformationRobotNamespace
	{
	}
}
