/*
 * Defines event data pairing an integer kind with a message string.
 */
using System;

namespace Vallevan.TemplateProjectRunner
{

  public class EventArgsMessage:EventArgs
  {
    public Int32 kind;
    public string message;

    public EventArgsMessage(Int32 i, string msg)
    {
      kind = i;
      message = msg;
    }
  }

  /// <summary>
  /// Handlers receive the raising object along with its kind and message.
  /// </summary>
  public delegate void EventHandlerMessage(
    object sender, 
    EventArgsMessage e) ;

}
