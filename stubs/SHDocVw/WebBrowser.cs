// Stand-in for Internet Explorer's browser COM types (SHDocVw): the WebBrowser interface with the two
// DWebBrowserEvents2 events that SsoLogin's LogoutWebBrowser listens to, and their delegates.

namespace SHDocVw
{
    public delegate void DWebBrowserEvents2_NavigateComplete2EventHandler(object pDisp, ref object URL);

    public delegate void DWebBrowserEvents2_NavigateErrorEventHandler(object pDisp, ref object URL, ref object Frame, ref object StatusCode, ref bool Cancel);

    public interface WebBrowser
    {
        event DWebBrowserEvents2_NavigateComplete2EventHandler NavigateComplete2;
        event DWebBrowserEvents2_NavigateErrorEventHandler NavigateError;
    }
}
