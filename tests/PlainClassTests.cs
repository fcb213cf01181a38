using JsonData;
using Xunit;

namespace Tests
{
	/// <summary>A plain class that no run through the host reaches: JsonUtils' flat reader.</summary>
	public class PlainClassTests
	{
		[Fact]
		public void DictionaryFromJsonKeepsValuesWithCommasAndColons()
		{
			var d = JsonUtils.dictionaryFromJson("[{\"Message\":\"Hello, all\",\"Pic\":\"http://images.example:8080/a.png\",\"Time\":\"12:30:45\"}]");
			Assert.Equal(new[] { "Hello, all", "http://images.example:8080/a.png", "12:30:45" }, new[] { d["Message"], d["Pic"], d["Time"] });
		}
	}
}
