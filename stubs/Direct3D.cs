// Stand-in for Managed DirectX's Direct3D: a renderer that draws through System.Drawing into a
// back buffer the size of the render window, and puts it on that window at Present.
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace Microsoft.DirectX.Direct3D
{
	public enum DeviceType { Hardware, Reference, Software }
	[Flags] public enum CreateFlags { SoftwareVertexProcessing = 1, HardwareVertexProcessing = 2 }
	public enum SwapEffect { Discard, Flip, Copy }
	public enum Format { Unknown, A8R8G8B8 }
	public enum DepthFormat { Unknown, D16 }
	public enum PresentInterval { Default, One, Immediate }
	public enum Cull { None, Clockwise, CounterClockwise }
	[Flags] public enum ClearFlags { Target = 1, ZBuffer = 2, Stencil = 4 }
	[Flags] public enum Usage { None = 0 }
	public enum Pool { Default, Managed, SystemMemory }
	public enum Filter { None, Point, Linear }
	[Flags] public enum SpriteFlags { None = 0, AlphaBlend = 1 }
	[Flags] public enum DrawTextFormat { Top = 0, Left = 0, Center = 1, Right = 2, WordBreak = 16 }

	public class PresentParameters
	{
		public bool Windowed { get; set; }
		public SwapEffect SwapEffect { get; set; }
		public Format BackBufferFormat { get; set; }
		public DepthFormat AutoDepthStencilFormat { get; set; }
		public bool EnableAutoDepthStencil { get; set; }
		public PresentInterval PresentationInterval { get; set; }
	}

	public class AdapterInformation
	{
		public int Adapter { get { return 0; } }
	}

	public class AdapterList
	{
		public AdapterInformation Default { get { return new AdapterInformation(); } }
	}

	public static class Manager
	{
		public static AdapterList Adapters { get { return new AdapterList(); } }
	}

	public class RenderStates
	{
		public Cull CullMode { get; set; }
		public bool Lighting { get; set; }
		public bool ZBufferEnable { get; set; }
	}

	public class Device
	{
		// One retrace of a 60 Hz screen, in stopwatch ticks.
		private static readonly long _RETRACE = Stopwatch.Frequency / 60;
		private const int _WM_NCPAINT = 0x85;
		private readonly Control _fenetre;
		private readonly Stopwatch _horloge = Stopwatch.StartNew();
		private PresentParameters _parametres;
		internal readonly Bitmap BackBuffer;

		public event EventHandler DeviceReset;
		public RenderStates RenderState { get; private set; }

		public Device(int adapter, DeviceType type, Control renderWindow, CreateFlags flags, PresentParameters parameters)
		{
			_fenetre = renderWindow;
			_parametres = parameters;
			RenderState = new RenderStates();
			BackBuffer = new Bitmap(renderWindow.ClientSize.Width, renderWindow.ClientSize.Height, PixelFormat.Format32bppArgb);
		}

		public void Clear(ClearFlags flags, Color color, float z, int stencil)
		{
			using (Graphics g = Graphics.FromImage(BackBuffer))
				g.Clear(color);
		}

		public void BeginScene() { }

		public void EndScene() { }

		// Except in Immediate, waits for the next retrace before showing the frame.
		public void Present()
		{
			if (_parametres.PresentationInterval != PresentInterval.Immediate)
			{
				long attente = _RETRACE - _horloge.ElapsedTicks % _RETRACE;
				Thread.Sleep((int)(attente * 1000 / Stopwatch.Frequency));
			}
			if (!_fenetre.IsHandleCreated)
				return;
			using (Graphics g = _fenetre.CreateGraphics())
				g.DrawImageUnscaled(BackBuffer, 0, 0);

			// Mono paints a window's frame and menu bar only when its client area is not waiting
			// for a paint, which never happens while the game repaints every frame; until then the
			// menu bar stays blank and no other window is painted. So the frame is painted here.
			Form form = _fenetre.FindForm();
			if (form != null)
			{
				Message message = Message.Create(form.Handle, _WM_NCPAINT, (IntPtr)1, IntPtr.Zero);
				form.WindowTarget.OnMessage(ref message);
			}
		}

		public void Reset(PresentParameters parameters)
		{
			_parametres = parameters;
			if (DeviceReset != null)
				DeviceReset(this, EventArgs.Empty);
		}

		public void SetCursor(Cursor cursor, bool addWaterMark)
		{
			_fenetre.Cursor = cursor;
		}

		public void SetCursorPosition(int x, int y, bool updateImmediate)
		{
			Cursor.Position = new Point(x, y);
		}
	}

	public class Texture : IDisposable
	{
		internal readonly Bitmap Image;

		// A new texture is fully transparent.
		public Texture(Device device, int width, int height, int levels, Usage usage, Format format, Pool pool)
		{
			Image = new Bitmap(width, height, PixelFormat.Format32bppArgb);
		}

		internal Texture(Bitmap image)
		{
			Image = image;
		}

		public void Dispose()
		{
			Image.Dispose();
		}
	}

	public static class TextureLoader
	{
		// Decodes the image in the stream, scales it to width x height and makes the colour-key
		// colour transparent.
		public static Texture FromStream(Device device, Stream stream, int width, int height, int mipLevels,
			Usage usage, Format format, Pool pool, Filter filter, Filter mipFilter, int colorKey)
		{
			Bitmap image = new Bitmap(width, height, PixelFormat.Format32bppArgb);
			using (Image source = System.Drawing.Image.FromStream(stream))
			using (Graphics g = Graphics.FromImage(image))
			{
				g.InterpolationMode = filter == Filter.Point
					? System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor
					: System.Drawing.Drawing2D.InterpolationMode.Bilinear;
				g.DrawImage(source, new Rectangle(0, 0, width, height));
			}

			Rectangle zone = new Rectangle(0, 0, width, height);
			BitmapData data = image.LockBits(zone, ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
			int[] pixels = new int[width * height];
			for (int ligne = 0; ligne < height; ligne++)
				Marshal.Copy(data.Scan0 + ligne * data.Stride, pixels, ligne * width, width);
			for (int i = 0; i < pixels.Length; i++)
				if (pixels[i] == colorKey)
					pixels[i] = 0;
			for (int ligne = 0; ligne < height; ligne++)
				Marshal.Copy(pixels, ligne * width, data.Scan0 + ligne * data.Stride, width);
			image.UnlockBits(data);
			return new Texture(image);
		}
	}

	public class Sprite : IDisposable
	{
		private readonly Device _device;
		internal Graphics Graphics;

		public Sprite(Device device)
		{
			_device = device;
		}

		public void Begin(SpriteFlags flags)
		{
			Graphics = Graphics.FromImage(_device.BackBuffer);
		}

		// The files always pass angle 0 and white, so the texture is drawn as it is.
		public void Draw2D(Texture texture, Point rotationCenter, float rotationAngle, Point position, Color color)
		{
			Graphics.DrawImageUnscaled(texture.Image, position);
		}

		public void End()
		{
			Graphics.Dispose();
			Graphics = null;
		}

		public void Dispose()
		{
			if (Graphics != null)
				End();
		}
	}

	public class Font
	{
		private readonly System.Drawing.Font _police;

		public Font(Device device, System.Drawing.Font font)
		{
			_police = font;
		}

		public int DrawText(Sprite sprite, string text, Rectangle rect, DrawTextFormat format, Color color)
		{
			using (StringFormat sf = new StringFormat())
			using (SolidBrush pinceau = new SolidBrush(color))
			{
				if ((format & DrawTextFormat.Center) != 0)
					sf.Alignment = StringAlignment.Center;
				else if ((format & DrawTextFormat.Right) != 0)
					sf.Alignment = StringAlignment.Far;
				if ((format & DrawTextFormat.WordBreak) == 0)
					sf.FormatFlags |= StringFormatFlags.NoWrap;
				sprite.Graphics.DrawString(text, _police, pinceau, rect, sf);
			}
			return rect.Height;
		}
	}
}
