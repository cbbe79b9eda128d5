// Stands in for GoogleMobileAds.Api's small types: MobileAds, AdRequest, AdSize, AdPosition, event args.
using System;

namespace GoogleMobileAds.Api;

public static class MobileAds
{
	public static void Initialize(string appId) { }
}

public class AdRequest
{
	public class Builder
	{
		public AdRequest Build() => new AdRequest();
	}
}

public class AdSize
{
	public static readonly AdSize SmartBanner = new AdSize();
}

public enum AdPosition { Bottom }

public class AdFailedToLoadEventArgs : EventArgs
{
	public string Message;
}

public class Reward : EventArgs
{
	public string Type;
	public double Amount;
}
