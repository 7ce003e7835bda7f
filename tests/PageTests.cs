using System;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace T9ClientApplication.Tests
{
    /// <summary>
    /// The page without the T9 service stand-in: nothing, or the test itself, answers at its address.
    /// </summary>
    public class PageTests
    {
        [Fact]
        public async Task StartSendsLoadDictionaryAndALateReplyIsStillShown()
        {
            // The listener takes the address that Service1Client calls, and it starts before the
            // Page so the request sent at startup reaches it.
            using (HttpListener service = new HttpListener())
            {
                service.Prefixes.Add("http://localhost:50145/");
                service.Start();
                // The receive is started before the page exists, so the loadDictionary call made
                // at startup is caught.
                Task<HttpListenerContext> request = service.GetContextAsync();
                using (Page page = new Page())
                {
                    Assert.Equal(Page.Shown("", false), page.Host.Show());
                    HttpListenerContext loadDictionary = await request.WaitAsync(TimeSpan.FromSeconds(10));
                    // The SOAP 1.1 SOAPAction header carries its value inside quotes.
                    Assert.Equal("\"http://tempuri.org/IService1/loadDictionary\"", loadDictionary.Request.Headers["SOAPAction"]);
                    // Aborting sends no reply, so the load fails. The half second after that lets
                    // the failure reach the app before Browser is checked.
                    loadDictionary.Response.Abort();
                    await Task.Delay(500);
                    Assert.Equal("", page.Browser);

                    request = service.GetContextAsync();
                    // Key 4 in predictive mode sends a getPredictiveText lookup, which this
                    // listener receives.
                    page.Host.Enter("predictiveCheckbox Button4");
                    HttpListenerContext lookup = await request.WaitAsync(TimeSpan.FromSeconds(10));
                    // Answered after the first 200 ms display tick.
                    await Task.Delay(500);
                    lookup.Response.ContentType = "text/xml; charset=utf-8";
                    lookup.Response.Close(Encoding.UTF8.GetBytes("<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body>"
                        + "<getPredictiveTextResponse xmlns=\"http://tempuri.org/\"><getPredictiveTextResult xmlns:a=\"http://schemas.microsoft.com/2003/10/Serialization/Arrays\">"
                        + "<a:string>i</a:string></getPredictiveTextResult></getPredictiveTextResponse></s:Body></s:Envelope>"), false);
                    // The reply is posted to the UI thread through the dispatcher, so the test
                    // polls rather than reading the page once.
                    Assert.Equal(Page.Shown("i", true), page.WaitFor("i", true));
                }
            }
        }

        [Fact]
        public void MultiTapCyclesLettersUntilThePause()
        {
            using (Page page = new Page())
            {
                // Both taps of key 2 land within the tap pause, so a cycles to b, and b stays
                // selected as the pending letter.
                page.Host.Enter("Button2 Button2");
                Assert.Equal(Page.Shown("[b]", false), page.Host.Show());
                Assert.Equal(Page.Shown("b", false), page.WaitFor("b", false));
                // This tap comes after the pause, so it starts a new letter instead of cycling b.
                page.Host.Enter("Button2");
                Assert.Equal(Page.Shown("b[a]", false), page.Host.Show());
                page.Host.Enter("Button3");
                Assert.Equal(Page.Shown("ba[d]", false), page.Host.Show());
                // Four taps of key 7 go p, q, r, s, and four taps of key 9 go w, x, y, z.
                page.Host.Enter("Button7 Button7 Button7 Button7");
                Assert.Equal(Page.Shown("bad[s]", false), page.Host.Show());
                page.Host.Enter("Button9 Button9 Button9 Button9");
                Assert.Equal(Page.Shown("bads[z]", false), page.Host.Show());
                page.Host.Enter("Button1");
                // Key 1 adds no letter, and the page settles on badsz with nothing selected.
                Assert.Equal(Page.Shown("badsz", false), page.WaitFor("badsz", false));
            }
        }

        [Fact]
        public void SpaceAddsASpaceAndDeleteRemovesTheLastLetter()
        {
            using (Page page = new Page())
            {
                // Delete on empty text leaves it empty.
                page.Host.Enter("DeleteButton");
                Assert.Equal(Page.Shown("", false), page.Host.Show());
                // Space ends the pending letter's cycle, so a is no longer selected.
                page.Host.Enter("Button2 SpaceButton");
                Assert.Equal(Page.Shown("a ", false), page.Host.Show());
                page.Host.Enter("DeleteButton");
                Assert.Equal(Page.Shown("a", false), page.Host.Show());
                // The second Delete finds empty text and changes nothing.
                page.Host.Enter("DeleteButton DeleteButton");
                Assert.Equal(Page.Shown("", false), page.Host.Show());
                // Deleting the pending letter ends its tap cycle.
                page.Host.Enter("Button2 DeleteButton Button2");
                Assert.Equal(Page.Shown("[a]", false), page.Host.Show());
                // A word typed with taps has no digits for a predictive Delete to remove.
                page.Host.Enter("SpaceButton Button2 predictiveCheckbox DeleteButton");
                Assert.Equal(Page.Shown("a a", true), page.WaitFor("a a", true));
                Assert.Equal("", page.Browser);
            }
        }

        [Fact]
        public void ToggleWithoutSuggestionsAndAFailedReplyChangeNothing()
        {
            using (Page page = new Page())
            {
                // With predictive on and no suggestions yet, Toggle leaves the text empty.
                page.Host.Enter("predictiveCheckbox ToggleButton");
                Assert.Equal(Page.Shown("", true), page.Host.Show());
                // Nothing answers this lookup as the service, and the one-second sleep gives the
                // failed reply time to come back before Toggle.
                page.Host.Enter("Button4");
                Thread.Sleep(1000);
                page.Host.Enter("ToggleButton");
                Assert.Equal(Page.Shown("", true), page.Host.Show());
                Assert.Equal("", page.Browser);
            }
        }
    }
}
