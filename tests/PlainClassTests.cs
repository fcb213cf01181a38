using JsonData;
using Xunit;

namespace Tests
{
	/// <summary>Plain classes that no run through the host reaches: GameConstants' amounts and JsonUtils' flat reader.</summary>
	public class PlainClassTests
	{
		[Fact]
		public void TenThousandCroreIsTenThousandTimesACrore()
		{
			Assert.Equal(10000 * GameConstants.ONE_CRORE, GameConstants.TEN_THOUSAND_CRORE);
			Assert.Equal(2 * GameConstants.FIVE_THOUSAND_CRORE, GameConstants.TEN_THOUSAND_CRORE);
		}

		[Fact]
		public void DictionaryFromJsonKeepsValuesWithCommasAndColons()
		{
			var d = JsonUtils.dictionaryFromJson("[{\"Message\":\"Hello, all\",\"Pic\":\"http://images.example:8080/a.png\",\"Time\":\"12:30:45\"}]");
			Assert.Equal(new[] { "Hello, all", "http://images.example:8080/a.png", "12:30:45" }, new[] { d["Message"], d["Pic"], d["Time"] });
		}
	}
}
