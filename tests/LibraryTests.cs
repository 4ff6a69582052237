/*
 * Checks library code that runs without a scene: string encryption, the named event bus, balance
 * lookup by name, and analytics parameter sets. Each test calls the library directly and asserts
 * on the returned values.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Security.Cryptography;
using AnalyticsPack;
using CryptUtils;
using Xunit;

/// <summary>
/// The library calls that need no scene.
/// </summary>
public class LibraryTests
{
	[Fact]
	public void CryptRoundTripsAndNeedsTheSameKey()
	{
		string secret = Crypt.Encrypt("wood=12;stone=3", "key-1");
		Assert.NotEqual("wood=12;stone=3", secret);
		Assert.Equal("wood=12;stone=3", Crypt.Decrypt(secret, "key-1"));
		// An empty key, or empty text to decrypt, gives null instead of throwing.
		Assert.Null(Crypt.Encrypt("x", ""));
		Assert.Null(Crypt.Decrypt("", "key-1"));
		// A wrong key must either throw CryptographicException or produce text other than the
		// plaintext, and either outcome passes.
		try { Assert.NotEqual("wood=12;stone=3", Crypt.Decrypt(secret, "key-2")); }
		catch (CryptographicException) { }
	}

	[Fact]
	public void EventsManagerTriggersUntilRemoved()
	{
		int calls = 0;
		UnityEngine.Events.UnityAction listener = () => calls++;
		EventsManager.AddEventListener("library-test", listener);
		EventsManager.TriggerEvent("library-test");
		EventsManager.TriggerEvent("nobody-listens");
		EventsManager.RemoveEventListener("library-test", listener);
		EventsManager.TriggerEvent("library-test");
		// Only the first trigger counts. The unknown event does nothing, and removal stops later
		// triggers.
		Assert.Equal(1, calls);
	}

	[Fact]
	public void ShopBalanceKeepsTheFirstOfEachName()
	{
		ShopBalance balance = new ShopBalance(new[] {
			new ShopItemBalance { name = "axe", price = 10 },
			new ShopItemBalance { name = "axe", price = 99 },
			new ShopItemBalance { name = "rod", price = 5 } });
		// With a duplicate name, the first entry's price of 10 wins over 99.
		Assert.Equal(10, balance.GetItem("axe").price);
		Assert.Equal(5, balance.GetItem("rod").price);
		Assert.Null(balance.GetItem("boat"));
	}

	[Fact]
	public void ParameterSetsReportEveryField()
	{
		// Invariant culture fixes the decimal point, so 0.756 is written as "0.76" after rounding
		// to two places.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		EventsSurvival e = new EventsSurvival();
		e.SetAllParams(120, 0.756f, 30f, 4, 100f, 0.5f);
		Dictionary<string, string> p = e.GetAllParams();
		// Keys come back in this fixed order, one for each field set.
		Assert.Equal(new[] { "money", "energy", "hungry", "level", "oxygen", "armor" }, p.Keys);
		Assert.Equal("120", p["money"]);
		Assert.Equal("0.76", p["energy"]);
		Assert.Equal("4", p["level"]);

		EventsFightings f = new EventsFightings();
		f.shooting_gallery = 3;
		Assert.Equal("3", f.GetAllParams()["shooting_gallery"]);
	}
}
