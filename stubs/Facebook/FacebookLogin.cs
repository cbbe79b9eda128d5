// Stands in for a Facebook sign-in service: logging in always succeeds, nothing leaves the machine.
using System;

namespace Facebook;

public static class FacebookLogin
{
	public static bool IsLoggedIn { get; private set; }

	public static void LogIn(Action<bool> done)
	{
		IsLoggedIn = true;
		done?.Invoke(true);
	}

	public static void LogOut() => IsLoggedIn = false;
}
