using System;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace T9ClientApplication.Tests
{
    /// <summary>
    /// The page with nothing answering at the T9 service's address.
    /// </summary>
    public class PageTests
    {
        [Fact]
        public async Task StartShowsAnEmptyPageAndSendsLoadDictionary()
        {
            using (HttpListener service = new HttpListener())
            {
                service.Prefixes.Add("http://localhost:50145/");
                service.Start();
                Task<HttpListenerContext> request = service.GetContextAsync();
                using (Page page = new Page())
                {
                    Assert.Equal(Page.Shown("", false), page.Host.Show());
                    HttpListenerContext loadDictionary = await request.WaitAsync(TimeSpan.FromSeconds(10));
                    Assert.Equal("\"http://tempuri.org/IService1/loadDictionary\"", loadDictionary.Request.Headers["SOAPAction"]);
                    loadDictionary.Response.Abort();
                    await Task.Delay(500);
                    Assert.Equal("", page.Browser);
                }
            }
        }

        [Fact]
        public void MultiTapCyclesLettersUntilThePause()
        {
            using (Page page = new Page())
            {
                page.Host.Enter("Button2 Button2");
                Assert.Equal(Page.Shown("[b]", false), page.Host.Show());
                Assert.Equal(Page.Shown("b", false), page.WaitFor("b", false));
                page.Host.Enter("Button2");
                Assert.Equal(Page.Shown("b[a]", false), page.Host.Show());
                page.Host.Enter("Button3");
                Assert.Equal(Page.Shown("ba[d]", false), page.Host.Show());
                page.Host.Enter("Button7 Button7 Button7 Button7");
                Assert.Equal(Page.Shown("bad[s]", false), page.Host.Show());
                page.Host.Enter("Button9 Button9 Button9 Button9");
                Assert.Equal(Page.Shown("bads[z]", false), page.Host.Show());
            }
        }

        [Fact]
        public void SpaceAddsASpaceAndDeleteRemovesTheLastLetter()
        {
            using (Page page = new Page())
            {
                page.Host.Enter("DeleteButton");
                Assert.Equal(Page.Shown("", false), page.Host.Show());
                page.Host.Enter("Button2 SpaceButton");
                Assert.Equal(Page.Shown("a ", false), page.Host.Show());
                page.Host.Enter("DeleteButton");
                Assert.Equal(Page.Shown("a", false), page.Host.Show());
                page.Host.Enter("DeleteButton DeleteButton");
                Assert.Equal(Page.Shown("", false), page.Host.Show());
                Assert.Equal("", page.Browser);
            }
        }

        [Fact]
        public void ToggleWithoutSuggestionsIsReportedToTheBrowser()
        {
            using (Page page = new Page())
            {
                page.Host.Enter("predictiveCheckbox ToggleButton");
                GoesOnAfterReport(page, "Object reference not set");
            }
        }

        [Fact]
        public void FailedReplyIsReportedToTheBrowser()
        {
            using (Page page = new Page())
            {
                page.Host.Enter("predictiveCheckbox Button4");
                GoesOnAfterReport(page, "An exception occurred during the operation");
            }
        }

        /// <summary>
        /// Waits for the app's report of an unhandled exception to reach the browser, then checks
        /// that the exception was marked handled and the page still takes clicks.
        /// </summary>
        internal static void GoesOnAfterReport(Page page, string message)
        {
            string report = "throw new Error(\"Unhandled Error in Silverlight Application " + message;
            for (int i = 0; i < 100 && !page.Browser.Contains(report); i++)
            {
                Thread.Sleep(50);
            }
            Assert.Contains(report, page.Browser);
            Assert.Empty(page.Failures);
            page.Host.Enter("SpaceButton");
            Assert.EndsWith(" \"  predictiveCheckbox: [x]", page.Host.Show());
        }
    }
}
