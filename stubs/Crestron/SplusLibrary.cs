// Stand-in for the Crestron SIMPL+ runtime's library functions (Crestron.Logos.SplusLibrary), which no registry
// serves: only the functions the two SIMPL+ module files call. Positions are 1-based, as in SIMPL+.
using System;
using System.Linq;
using Crestron.Logos.SplusObjects;

namespace Crestron.Logos.SplusLibrary
{
    public static class Functions
    {
        // Position of match in source from start on, 0 when absent.
        public static int Find(CrestronString match, CrestronString source, int start = 1)
        {
            string text = source.ToString();
            start = Math.Max(start, 1);
            return start > text.Length ? 0 : text.IndexOf(match.ToString(), start - 1, StringComparison.Ordinal) + 1;
        }

        // Takes everything up to and including match out of source and returns it; empty and no change when absent.
        public static CrestronString Remove(CrestronString match, CrestronString source)
        {
            int position = Find(match, source);
            if (position == 0)
                return "";
            string text = source.ToString();
            int end = position - 1 + match.ToString().Length;
            source.UpdateValue(text[end..]);
            return text[..end];
        }

        public static CrestronString Left(CrestronString source, int count)
        {
            string text = source.ToString();
            return text[..Math.Clamp(count, 0, text.Length)];
        }

        public static CrestronString Right(CrestronString source, int count)
        {
            string text = source.ToString();
            return text[^Math.Clamp(count, 0, text.Length)..];
        }

        public static CrestronString Mid(CrestronString source, int start, int count)
        {
            string text = source.ToString();
            int from = Math.Clamp(start - 1, 0, text.Length);
            return text.Substring(from, Math.Clamp(count, 0, text.Length - from));
        }

        public static int Length(CrestronString source) { return source.ToString().Length; }

        // Takes the first character off source and returns its code.
        public static int GetC(CrestronString source)
        {
            string text = source.ToString();
            if (text.Length == 0)
                return 0;
            source.UpdateValue(text[1..]);
            return text[0];
        }

        // Skips to the first digit and reads the digits; 0 when there are none.
        public static int Atoi(CrestronString source)
        {
            int value = 0;
            foreach (char digit in source.ToString().SkipWhile(c => !char.IsAsciiDigit(c)).TakeWhile(char.IsAsciiDigit))
                value = value * 10 + (digit - '0');
            return value;
        }

        public static CrestronString ItoA(int value) { return value.ToString(); }
        public static CrestronString Chr(int code) { return ((char)code).ToString(); }
        public static bool TestForTrue(int value) { return value != 0; }
        public static int BoolToInt(bool value) { return value ? 1 : 0; }
        public static int ToInteger(int value) { return value; }

        // The 1-based element of the input array whose change raised the event.
        public static int GetLastModifiedArrayIndex(SignalEventArgs args) { return args.ArrayIndex; }

        public static int SocketConnectClient(SplusTcpClient client, CrestronString address, int port, int reconnect)
        {
            client.Connect(address.ToString(), port, reconnect != 0);
            return 0;
        }

        public static int SocketSend(SplusTcpClient client, CrestronString text) { return client.Send(text.ToString()); }
    }
}
