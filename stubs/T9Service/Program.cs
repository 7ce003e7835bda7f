// Stand-in for the T9 WCF service Service1, which these machines lack. It answers the SOAP 1.1
// requests of T9ClientApplication's generated Service1Client, at the address that client names:
// loadDictionary reads words.txt (the more common words first) and getPredictiveText suggests
// words for a sequence of keypad digits.
using System.Xml.Linq;

XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/";
XNamespace tempuri = "http://tempuri.org/";
XNamespace arrays = "http://schemas.microsoft.com/2003/10/Serialization/Arrays";
const string Keypad = "22233344455566677778889999";
string[] words = new string[0];

WebApplicationBuilder builder = WebApplication.CreateBuilder(args);
builder.Logging.SetMinimumLevel(LogLevel.Warning);
WebApplication app = builder.Build();

app.MapPost("/Service1.svc", async (HttpRequest request) =>
{
    XDocument envelope = await XDocument.LoadAsync(request.Body, LoadOptions.None, CancellationToken.None);
    XElement call = envelope.Root.Element(soap + "Body").Elements().First();
    XElement reply = new XElement(tempuri + (call.Name.LocalName + "Response"));
    if (call.Name == tempuri + "loadDictionary")
    {
        words = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "words.txt"));
    }
    else
    {
        reply.Add(new XElement(tempuri + "getPredictiveTextResult", new XAttribute(XNamespace.Xmlns + "a", arrays),
            Suggest((string)call.Element(tempuri + "keyPresses")).Select(word => new XElement(arrays + "string", word))));
    }
    XElement answer = new XElement(soap + "Envelope", new XAttribute(XNamespace.Xmlns + "s", soap), new XElement(soap + "Body", reply));
    return Results.Text(answer.ToString(SaveOptions.DisableFormatting), "text/xml; charset=utf-8");
});

app.Run("http://localhost:50145");

// Words whose digits are exactly keyPresses, then the first keyPresses.Length letters of longer
// words whose digits begin with it; each in list order and once.
IEnumerable<string> Suggest(string keyPresses)
{
    string[] known = words;
    return known.Where(word => Digits(word) == keyPresses)
        .Concat(known.Where(word => word.Length > keyPresses.Length && Digits(word).StartsWith(keyPresses))
            .Select(word => word.Substring(0, keyPresses.Length)))
        .Distinct();
}

string Digits(string word)
{
    return string.Concat(word.Select(letter => Keypad[letter - 'a']));
}
