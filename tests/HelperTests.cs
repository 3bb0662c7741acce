/*
 * Checks two GlobalValues helpers: CalculateRatio gives the greatest common divisor (1920 and 1080
 * give 120; 7 and 0 give 7), and UpdateCurrency writes goldCurrency into currencyText.
 */
using UnityEngine;
using Xunit;

public class HelperTests
{
	[Fact]
	public void CalculateRatioIsTheGreatestCommonDivisorAndUpdateCurrencyShowsTheGold()
	{
		new Play();
		Assert.Equal(120, GlobalValues.CalculateRatio(1920, 1080));
		Assert.Equal(7, GlobalValues.CalculateRatio(7, 0));
		GlobalValues.currencyText = new GameObject("Gold").AddComponent<TextMesh>();
		GlobalValues.goldCurrency = 42;
		GlobalValues.UpdateCurrency();
		Assert.Equal("42", GlobalValues.currencyText.text);
	}
}
