/*
 * Checks the plain-text replace and the line remover on small strings, both with and without case.
 */
using General;
using Xunit;

namespace BatchEditor.Tests
{
	public class GeneralFunctionsTests
	{
		[Fact]
		public void ReplaceTakesFindAsPlainTextAndFollowsCase()
		{
			// The * is matched literally; case-sensitive mode leaves A*B, while case-insensitive
			// mode replaces it too.
			Assert.Equal("x axb A*B",GeneralFunctions.Replace("a*b axb A*B","a*b","x",true));
			Assert.Equal("x axb x",GeneralFunctions.Replace("a*b axb A*B","a*b","x",false));
			Assert.Equal("abc",GeneralFunctions.Replace("abc","","x",false));
		}

		[Fact]
		public void RemoveAllLinesContainingFollowsCaseAndKeepsOtherLinesAsTheyWere()
		{
			Assert.Equal("Apple\r\nkeep\r\n",GeneralFunctions.RemoveAllLinesContaining(true,"Apple\r\napple pie\r\nkeep\r\n",new[] {"apple"}));
			Assert.Equal("keep\r\n",GeneralFunctions.RemoveAllLinesContaining(false,"Apple\r\napple pie\r\nkeep\r\n",new[] {"apple"}));
			// Mixed \r\n and \n breaks survive, and the empty bit removes nothing.
			Assert.Equal("a\r\nb\nc",GeneralFunctions.RemoveAllLinesContaining(false,"a\r\nb\nc",new[] {"x",""}));
		}
	}
}
