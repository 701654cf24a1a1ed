/*
 * Wraps iaxc_event data as .NET event arguments. The base constructor reads nothing from the
 * event, and the levels subclass copies the input and output values.
 */
using System;
using System.Text;


namespace Landatro.CSuite.SharedClient.Services.VOIP
{
	public abstract class IAXEventArgs : EventArgs
	{
		public IAXEventArgs(iaxc_event ev)
		{
		}

		/// <summary>
		/// Reads at most 256 bytes, stops at the first zero byte, and maps each byte to a single
		/// char.
		/// </summary>
		protected static unsafe string BytesToString(byte* bs)
		{
			StringBuilder result = new StringBuilder();
			for (int i = 0; i < 256; i++)
			{
				if (bs[i] == 0) break;
				result.Append((char)bs[i]);
			}
			return result.ToString();
		}
	}

	public class IAXLevelsEventArgs : IAXEventArgs
	{
		public float Input;
		public float Output;

		public IAXLevelsEventArgs(iaxc_event e)
			: base(e)
		{
			Input = e.levels.input;
			Output = e.levels.output;
		}
	}
}
