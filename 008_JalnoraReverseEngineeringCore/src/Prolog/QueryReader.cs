/*
 * Works as a blocking character queue shared between threads. Write appends text while holding a
 * lock on the reader and then pulses a waiter. Read waits until text is present and removes one
 * character per call.
 */
using System.Text;
using System.IO;
using System.Threading;

namespace Jalnora.ReverseEngineering.Core.Prolog
{
  /// <summary>
  /// QueryReader is a buffer from wich PSharp reads its questions (queries).
  /// </summary>
  public class QueryReader : TextReader
  {
    private StringBuilder buffer;

    public QueryReader()
      : base()
    {
      buffer = new StringBuilder("");
    }

    public override int Read()
    {
      int result;
      int next;
      lock (this)
      {
        // Loops instead of waiting once, so a woken reader checks the buffer again. Read never
        // returns -1: it waits rather than report the end of input.
        while (buffer.Length == 0)
          Monitor.Wait(this);
        next = (int)buffer[0];
        buffer.Remove(0, 1);
        result = next;
      }
      return result;
    }

    public void Write(string s)
    {
      lock (this)
      {
        buffer.Append(s);
        if (buffer.Length != 0)
          Monitor.Pulse(this);
      }
    }

    public void WriteLine(string s)
    {
      Write(s + "\r\n");
    }
  }
}
