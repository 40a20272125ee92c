// Stand-in for Managed DirectX's AudioVideoPlayback: music that plays nothing.
using System;
using System.IO;

namespace Microsoft.DirectX.AudioVideoPlayback
{
	public class Audio
	{
		// Never raised: silent music does not end.
		public event EventHandler Ending;

		// Fails like the real player on a file that cannot be opened.
		public Audio(string fileName)
		{
			File.OpenRead(fileName).Dispose();
		}

		public void Play() { }

		public void Stop() { }
	}
}
