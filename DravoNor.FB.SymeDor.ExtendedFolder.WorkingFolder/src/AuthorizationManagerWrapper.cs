using System;
using System.Net;
using System.Reflection;
using Microsoft.VisualBasic;

namespace DravoNor.FB.SymeDor.ExtendedFolder.WorkingFolder
{
  /// <summary>
  /// Client side of AuthMgr: creates its AuthorizationManager by class name, forwards the calls and
  /// raises the login-window events it sends through IAuthorizationManagerEvents.
  /// </summary>
  public class AuthorizationManagerWrapper : IAuthorizationManagerEvents
  {
    private const string ClassName = "DravoNor.FB.SymeDor.Plugin.DocInfoEntry.AuthorizationManager";

    private static readonly object syncRoot = new object();
    private static AuthorizationManagerWrapper instance;

    private readonly IAuthorizationManager manager;

    public event EventHandler<LoginWindowShowingEventArgs> LoginWindowShowing;
    public event EventHandler<LoginWindowClosedEventArgs> LoginWindowClosed;

    private AuthorizationManagerWrapper()
    {
      object server = Interaction.CreateObject(ClassName);
      manager = (IAuthorizationManager)server;

      // Each source event of the server is bound to the sink method of the same name, as a
      // connection point binds the events interface.
      foreach (MethodInfo method in typeof(IAuthorizationManagerEvents).GetMethods())
      {
        EventInfo sourceEvent = server.GetType().GetEvent(method.Name);
        if (sourceEvent != null)
        {
          sourceEvent.AddEventHandler(server, Delegate.CreateDelegate(sourceEvent.EventHandlerType, this, method));
        }
      }
    }

    /// <summary>
    /// The one wrapper of the process; the server is created on first use.
    /// </summary>
    public static AuthorizationManagerWrapper Instance
    {
      get
      {
        lock (syncRoot)
        {
          if (instance == null)
          {
            instance = new AuthorizationManagerWrapper();
          }
          return instance;
        }
      }
    }

    public bool AuthorizationInfoSaved
    {
      get { return manager.AuthorizationInfoSaved; }
    }

    public void Initialization(string logPath, int logThreshold)
    {
      manager.Initialization(logPath, logThreshold);
    }

    public int Login(IntPtr hwnd, bool keepLoginFlag)
    {
      return manager.Login(hwnd.ToInt32(), keepLoginFlag);
    }

    /// <summary>
    /// The server's Login takes no proxy; it signs in through the process's default proxy, so the
    /// given one is made the default first.
    /// </summary>
    public int Login(IntPtr hwnd, bool keepLoginFlag, IWebProxy proxy)
    {
      WebRequest.DefaultWebProxy = proxy;
      return Login(hwnd, keepLoginFlag);
    }

    public string GetAccessToken(bool updateAccessTokenWichCurrentRefreshToken = false)
    {
      return manager.GetAccessToken(updateAccessTokenWichCurrentRefreshToken);
    }

    public int GetAuthType()
    {
      return manager.GetAuthType();
    }

    public void Logout()
    {
      manager.Logout();
    }

    public void ClearAuthorizationInfo()
    {
      manager.ClearAuthorizationInfo();
    }

    /// <summary>
    /// Id and name of the signed-in user; both are empty when the server answers an error.
    /// </summary>
    public SPFUserInfo GetSPFUserInfo()
    {
      SPFUserInfo info = new SPFUserInfo();
      manager.GetSPFUserInfo(out info.Id, out info.Name);
      return info;
    }

    void IAuthorizationManagerEvents.LoginWindowShowing()
    {
      LoginWindowShowing?.Invoke(this, new LoginWindowShowingEventArgs());
    }

    void IAuthorizationManagerEvents.LoginWindowClosed()
    {
      LoginWindowClosed?.Invoke(this, new LoginWindowClosedEventArgs());
    }
  }
}
