/*
 * Two EventArgs subclasses with no members, so they carry no data beyond the event itself.
 */
using System;

namespace DravoNor.FB.SymeDor.ExtendedFolder.WorkingFolder
{
  public class LoginWindowClosedEventArgs : EventArgs
  {
  }

  public class LoginWindowShowingEventArgs : EventArgs
  {
  }
}
