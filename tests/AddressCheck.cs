// Checks the address pattern of webPageView.Priv_IsUriVal, read from the source, on the cases that decide
// between going to an address and searching. Run from the project's root: dotnet run tests/AddressCheck.cs
using System.Text.RegularExpressions;

string source = File.ReadAllText("src/webPageView.cs");
string pattern = Regex.Match(source, "string pattern = @\"((?:[^\"]|\"\")*)\";").Groups[1].Value.Replace("\"\"", "\"");

(string url, bool address)[] cases =
{
    // a chosen search suggestion builds a link that must pass, or the prefixed text is searched
    ("https://cn.bing.com/search?q=" + System.Web.HttpUtility.UrlEncode("f(x) = a b!"), true),
    // addresses typed or opened from a link in a new tab
    (new Uri("http://localhost:8080").ToString(), true),
    (new Uri("http://intranet").ToString(), true),
    ("https://example.com:8443/page#top", true),
    ("https://example.com/~user/a+b", true),
    ("https://en.wikipedia.org/wiki/Help:Contents", true),
    // plain words, text with spaces and ports that no address can have stay searches
    ("http://hello", false),
    ("http://localhost:65536/", false),
    ("http://a b", false),
    ("http://c# tips", false),
};
int failed = 0;
foreach (var (url, address) in cases)
{
    if (Regex.IsMatch(url, pattern) != address)
    {
        Console.WriteLine($"address check: {url} should {(address ? "" : "not ")}be an address");
        failed++;
    }
}
Console.WriteLine($"address check: {cases.Length - failed} of {cases.Length} cases right");
return failed == 0 ? 0 : 1;
