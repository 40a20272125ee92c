// Stand-in for Managed DirectX's DirectSound: a sound device that plays nothing.
using System.IO;
using System.Windows.Forms;

namespace Microsoft.DirectX.DirectSound
{
	public enum CooperativeLevel { Normal, Priority }

	public enum BufferPlayFlags { Default, Looping }

	public class SoundException : DirectXException { }

	public class Device
	{
		public void SetCooperativeLevel(Control owner, CooperativeLevel level) { }
	}

	public class BufferDescription
	{
		public bool ControlVolume { get; set; }
		public bool ControlPan { get; set; }
		public bool ControlFrequency { get; set; }
		public bool GlobalFocus { get; set; }
	}

	public class Buffer
	{
		/// <summary>
		/// Does nothing here, whereas DirectSound plays the buffer's sound.
		/// </summary>
		public void Play(int priority, BufferPlayFlags flags) { }
	}

	public class SecondaryBuffer : Buffer
	{
		public SecondaryBuffer(Stream source, BufferDescription description, Device device) { }
	}
}
