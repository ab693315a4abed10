/*
 * Sends text commands to a local named pipe and reads back a zero-terminated text reply, and also
 * turns C-style "%s" format strings into .NET composite format strings. Every send goes through
 * RawSendPipeMessage, which calls CallNamedPipe. The higher-level methods build the request in the
 * shared static inbuffer. They then treat the second space-separated token of the reply as a
 * status code, where zero means success. Both static buffers are shared by all calls and are
 * zeroed before each use.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace TorneMex
{
  /// <summary>
  /// Utilites class to provide named pipe interface between SigmaStudio and SigmaStudio Assistant.
  /// </summary>
  public class ZALNORIAUtilities
  {
    // Named pipe structures and definitions that must match codes in ZALNORIA Assistant
#region namedpipeinterfacedefs

    private const int SETREGSTRUCT_PATH_SIZE = 256;
    /// <summary>
    /// The registry requests use fixed-width fields. The key goes right after the command and a
    /// zero byte, the name goes 256 bytes later, and the value goes 128 bytes after the name.
    /// </summary>
    private const int SETREGSTRUCT_NAME_SIZE = 128;
    private const int SETREGSTRUCT_VALUE_SIZE = 256;

    private const int SV_PIPECMDSIZE = 128;
    private const int SV_PIPEDATASIZE = 1024;
    /// <summary>
    /// Total buffer size of 1152 bytes, the command size plus the data size.
    /// </summary>
    private const int SV_PIPEBUFSIZE = 1024 + 128;
    private const int NMPWAIT_USE_DEFAULT_WAIT = 0;

    private const String SETREGISTRYSTRING = "SETREGSTR";
    private const String SETREGISTRYDWORD = "SETREGDWORD";

    /// <summary>
    /// Shared by every send. Callers zero these first, so any bytes left unwritten act as padding
    /// and terminators.
    /// </summary>
    private static byte[] inbuffer = new byte[SV_PIPEBUFSIZE];
    private static byte[] outbuf = new byte[SV_PIPEBUFSIZE];

#endregion
    /// <summary>
    /// .NET wrapper around Named Pipes.  Uses C interface.  Called by SendPipeMessage().
    /// </summary>
    [DllImport("kernel32")]
    private static extern int CallNamedPipe(
      string lpNamedPipeName,
      byte[] lpInBuffer,
      int nInBufferSize,
      byte[] lpOutBuffer,
      int nOutBufferSize,
      ref int lpBytesRead,
      int nTimeOut
      );
    

    private static void InitByteArray(byte[] arr)
    {
      for(int n = 0; n < arr.Length; n++)
      {
        arr[n] = 0;
      }
    }
    /// <summary>
    /// Send command and parameter stings to Assistant via named pipe.
    /// </summary>
    private static bool RawSendPipeMessage(byte[] inbuf, int len, out String resp)
    {
      String npName = @"\\.\pipe\stacsv";
      bool sentOk = false;
      
      // Counts the zero byte after the message, which InitByteArray left in the buffer, so the
      // receiver gets a terminated string.
      len++;     //Allow room for terminator
      resp = "";
      
      // After the increment, an empty message gives 1, so nothing is sent, the result is false and
      // resp stays "".
      if(len > 1)
      {
        int bytesread = 0;

        // Cleared so that the scan below stops at the end of this reply and not at leftovers from
        // an earlier one.
        InitByteArray(outbuf);
        int ok = CallNamedPipe(npName, inbuf, len, outbuf, SV_PIPEBUFSIZE, ref bytesread, NMPWAIT_USE_DEFAULT_WAIT);

        if(ok != 0)
        {
          // cnt ends at the first zero byte. If the reply has no zero byte, cnt is the whole
          // buffer length of 1152.
          int  cnt = 0;
          for(cnt = 0; cnt < outbuf.Length; cnt++)
          {
            if(outbuf[cnt] == 0)
            {
              break;
            }
          }
        
          resp = Encoding.UTF8.GetString(outbuf, 0, cnt);
          sentOk = true;
        }
      }
      return sentOk;
    }

    /// <summary>
    /// Send command and parameter strings to Assistant via named pipe.
    /// </summary>
    internal static int SendPipeMessage(string cmdmessage, string parameters, out String resp)
    {
      bool sentOK = false;
      // The request is the command and its parameters joined by a single space.
      string msg = cmdmessage +" "+ parameters;

      InitByteArray(inbuffer);
      Encoding.UTF8.GetBytes(msg, 0, msg.Length, inbuffer, 0);
        
      if(RawSendPipeMessage(inbuffer, msg.Length, out resp))
      {
        char[] split = {' '};
        // The reply is split on spaces and the second token is read as the status. For example,
        // "OK 0" gives 1 and "OK 3" gives 0. A non-numeric token makes Convert.ToInt32 throw
        // FormatException.
        string[] parts = resp.Split(split);

        if(parts.Length > 1 && parts[1] != null)
        {
          sentOK = Convert.ToInt32(parts[1]) != 0 ? false : true;
        }
      }
      return sentOK ? 1 : 0;
    }

    /// <summary>
    /// Set a general string registry key
    /// </summary>
    internal static bool SetRegistryString(string key, string name, string value)
    {
      bool sentOK = false;
      InitByteArray(inbuffer);

      // "SETREGSTR" has 9 characters, so offst is 10. The key sits at 10, the name at 266 and the
      // value at 394. The length passed is 650, and the raw send adds 1 for 651 bytes.
      int offst = SETREGISTRYSTRING.Length + 1;
      Encoding.UTF8.GetBytes(SETREGISTRYSTRING, 0, SETREGISTRYSTRING.Length, inbuffer, 0);
      Encoding.UTF8.GetBytes(key, 0, key.Length, inbuffer, offst);
      Encoding.UTF8.GetBytes(name, 0, name.Length, inbuffer, offst + SETREGSTRUCT_PATH_SIZE);
      Encoding.UTF8.GetBytes(value, 0, value.Length, inbuffer, offst + SETREGSTRUCT_PATH_SIZE + SETREGSTRUCT_NAME_SIZE);

      String resp;
      if(RawSendPipeMessage(inbuffer, offst + SETREGSTRUCT_PATH_SIZE + SETREGSTRUCT_NAME_SIZE + SETREGSTRUCT_VALUE_SIZE, out resp))
      {
        char[] split = {' '};
        string[] parts = resp.Split(split);

        if(parts.Length > 1 && parts[1] != null)
        {
          sentOK = Convert.ToInt32(parts[1]) != 0 ? false : true;
        }
      }
      return sentOK;
    }

    /// <summary>
    /// Set a general DWORD registry key
    /// </summary>
    internal static bool SetRegistryDWORD(string key, string name, int val)
    {
      bool sentOK = false;
      InitByteArray(inbuffer);

      // The integer travels as decimal text, so -5 is sent as "-5".
      string strVal = val.ToString();

      // "SETREGDWORD" has 11 characters, so offst is 12 and every field sits 2 bytes later than in
      // SetRegistryString.
      int offst = SETREGISTRYDWORD.Length + 1;
      Encoding.UTF8.GetBytes(SETREGISTRYDWORD, 0, SETREGISTRYDWORD.Length, inbuffer, 0);
      Encoding.UTF8.GetBytes(key, 0, key.Length, inbuffer, offst);
      Encoding.UTF8.GetBytes(name, 0, name.Length, inbuffer, offst + SETREGSTRUCT_PATH_SIZE);
      Encoding.UTF8.GetBytes(strVal, 0, strVal.Length, inbuffer, offst + SETREGSTRUCT_PATH_SIZE + SETREGSTRUCT_NAME_SIZE);

      String resp;
      if(RawSendPipeMessage(inbuffer, offst + SETREGSTRUCT_PATH_SIZE + SETREGSTRUCT_NAME_SIZE + SETREGSTRUCT_VALUE_SIZE, out resp))
      {
        char[] split = {' '};
        string[] parts = resp.Split(split);

        if(parts.Length > 1 && parts[1] != null)
        {
          sentOK = Convert.ToInt32(parts[1]) != 0 ? false : true;
        }
      }
      return sentOK;
    }

    /// <summary>
    /// Write a function to the hardware using ZALNORIA Assistant API
    /// </summary>
    public static void SetFunctionCommand(int number, int param)
    {
      string resp=null;

      // For example, number 3 and param 7 produce "SETFUNCTION 3 7".
      string parameters  = string.Format("{0} {1}", number, param);
      SendPipeMessage("SETFUNCTION", parameters, out resp);
    }

    /// <summary>
    /// Read a function from the hardware using ZALNORIA Assistant API
    /// </summary>
    public static int GetFunctionCommand(int number)
    {
      int val = 0;
      string resp;

      string parameters = string.Format("{0}", number);
      // The status is ignored here. If nothing was sent, resp is "" and Split yields one part, so
      // val stays 0.
      SendPipeMessage("GETFUNCTION", parameters, out resp);
      
      char[] split = {' '};
      string[] parts = resp.Split(split);

      // The third token carries the value that was read back.
      if(parts.Length > 2 && parts[2] != null)
      {
        val = Convert.ToInt32(parts[2]);
      }

      return val;
    }

    /// <summary>
    /// Utility function to compile a list of parameters.  Used by readback functions.
    /// </summary>
    public static string StringFormatToCSharp(string cformat)
    {
      // Numbers the "%s" markers in order, so "a%sb%s" becomes "a{0}b{1}". Other % specifiers and
      // any existing braces are copied unchanged.
      string result = string.Empty;

      int lastIndex = 0;
      int index = 0;
      int param = 0;

      while (true)
      {
        index = cformat.IndexOf("%s", lastIndex);

        if (index < 0)
        {
          break;
        }

        result += cformat.Substring(lastIndex, index - lastIndex);
        result += string.Format("{0}{1:D}{2}", "{", param, "}");
        param++;

        // Moves past both characters of "%s" so the next search starts after this marker.
        lastIndex = index + 2;
      }

      // Adds the text after the last marker, or the whole string when no marker was found.
      result += cformat.Substring(lastIndex);

      return result;
    }
  }
}
